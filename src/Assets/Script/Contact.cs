/*
 * Holds one contact's name and phone as private strings behind get and set methods; ToString joins
 * them as name=phone, so name A with phone 1 prints A=1.
 */
namespace Assets.Script
{
    public   class Contact
    {
        private  string name;

        private string phone;

        public Contact()
        {
        }

        public string getName()
        {
            return this.name;
        }

        public string getPhone()
        {
            return this.phone;
        }

        public void setName(string name)
        {
            this.name = name;
        }

        public void setPhone(string phone)
        {
            this.phone = phone;
        }

        public override string ToString()
        {
            return this.name + "=" + this.phone;
        }

       
    }
}
