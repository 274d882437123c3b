/// <summary>
/// One bank request: the gold to move (deposit or withdraw), the points to change into gold, and
/// the passwords. Deposit and withdraw send the bank password in password; creating a password
/// sends it twice (password and rePassword); changing it also sends the old one in oldPassword.
/// </summary>
public class BankRequest
{
    public long gold;
    public long point;
    public string oldPassword;
    public string password;
    public string rePassword;

    public BankRequest()
    {
    }

    public BankRequest(long gold, long point, string oldPassword, string password, string rePassword)
    {
        this.gold = gold;
        this.point = point;
        this.oldPassword = oldPassword;
        this.password = password;
        this.rePassword = rePassword;
    }
}
