/*
 * Turns a comma-separated list of name|phone pairs into Contact objects; Contacts.getContacts
 * feeds it the string it reads from the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Script
{
    internal class ParsePhoneNumber
    {

        public static   List<Contact> parseContacts(string msg)
        {
            // Null or empty input returns null rather than an empty list, so callers must check
            // for null.
            if (string.IsNullOrEmpty(msg))
            {
                return null;
            }
            List<Contact> contacts = new List<Contact>();
            // Empty pieces are dropped at both splits, so "A|1,,B|,C|2|x" yields A=1 and C=2: "B|"
            // leaves one part and is skipped, and any parts after the second are ignored.
            string[] loopMember = msg.Split(new char[] { ','}, StringSplitOptions.RemoveEmptyEntries);
            foreach (string i in loopMember)
            {
                string[] m = i.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                if (m.Count() < 2)
                {
                    continue;
                }
                Contact info = new Contact();
                info.setName(m[0]);
                info.setPhone(m[1]);
                contacts.Add(info);
            }
            return contacts;
        }
    }
}
