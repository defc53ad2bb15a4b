/*
 * Serializable holder of three strings, UserName among them, and two int counts.
 */
using System;

namespace Models
{
    [Serializable]
    public class Register
    {
        public string UserName;
        public string UserCoorporateID;
        public string OpCo;
        public int NoOfLRecived;
        public int NoOfLSubmitted;
    }
}
