/*
 * Wraps calls to the ManPlanWS12 web service that check it is reachable, fetch the latest client
 * version, verify a login and register a customer. Each method builds its own service proxy and
 * catches exceptions, returning false or the empty string instead. The Msg property holds status
 * text shared across calls.
 */
using System;
using se.alvotix.FreeManPlan.Communicator.localhost;

namespace se.alvotix.FreeManPlan.Communicator
{
    public class Authenticate
    {

        /// <summary>
        /// Only some outcomes write this field, so it can still hold text from an earlier call;
        /// read it right after the call of interest.
        /// </summary>
        private string msg = "";
        public string Msg
        {
            get { return msg; }
            set { msg = value; }
        }

        public string getLatestClientVersion(string Customer, string Ver)
        {
            string ret = "";
            ManPlanWS12 oWebservice = new ManPlanWS12();
            result result = new result();

            try
            {
                // Probes the service first through a separate proxy; if that fails, the empty
                // string is returned without asking for the version.
                if (checkConnection())
                {
                    ret = oWebservice.returnLatestVersion(Customer, Ver);
                }
                else
                {
                    ret = "";
                }
                return ret;
            }
            catch (Exception)
            {
                msg = result.msg;
                return ret;
            }
        }

        public bool checkConnection()
        {
            bool Pinged = false;
            ManPlanWS12 oWebservice = new ManPlanWS12();
            result result = new result();

            try
            {
                Pinged = oWebservice.CheckConnection();
                return Pinged;
            }
            catch (Exception)
            {
                msg = result.msg;
                Pinged = false;
            }

            return Pinged;
        }

        public bool PingManPlan(string login, string pwd, string CustomerNo)
        {
            bool Pinged = false;
            ManPlanWS12 oWebservice = new ManPlanWS12();
            localhost.result result = new localhost.result();

            try
            {
                // Login and password are trimmed but CustomerNo is not; a null login throws here
                // and the catch turns it into false. The service fills result by reference.
                oWebservice.Ping(login.Trim(), pwd.Trim(), CustomerNo, ref result);

                // Only res 1 counts as success; res 0 takes the service's message, and any other
                // value leaves false and the old Msg.
                if (result.res == 1)
                {
                    msg = "Inloggning korrect";
                    Pinged = true;
                }
                if (result.res == 0)
                {
                    msg = result.msg;
                    Pinged = false;
                }


            }
            catch (Exception)
            {
                // Msg is not updated on this path, so it keeps its previous text.
                Pinged = false;
            }

            return Pinged;

        }

        public string RegNewCustomer(string login, string pwd, string FirstName, string LastName, string Company, string Address, string PostalCode, string City, string Email, string Telephone)
        {
            string ret = "";
            ManPlanWS12 oWebservice = new ManPlanWS12();
            result result = new result();

            try
            {
                // Returns whatever string the service sends back; if the call throws, ret stays
                // empty.
                ret = oWebservice.RegNewCustomer(login, pwd, FirstName, LastName, Company, Address, PostalCode, City, Email, Telephone);
                return ret;
            }
            catch (Exception)
            {
                msg = result.msg;
            }

            return ret;
        }

    }
}
