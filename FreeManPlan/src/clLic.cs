namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// The licence checks. No key format is known to this build, so no key is accepted: a key is
    /// never valid, no company or employee may be added past the check, and the licence values
    /// are left as they came.
    /// </summary>
    public class clLic
    {
        public void getLicValues(string lic, ref int customerNo, ref string type, ref string version, ref string startDate)
        {
        }

        /// <summary>
        /// Returns 0 for a valid key; any other value means the key is refused.
        /// </summary>
        public int checkIfValidLic(string licKey, int customerNo)
        {
            return 1;
        }

        public bool canUserAddCom(string lic, int noOfCompanies)
        {
            return false;
        }

        public bool canUserAddEmp(string lic, int noOfEmployees)
        {
            return false;
        }
    }
}
