/*
 * Connects a local SQL Server database with a remote ManPlanWS12 instance, one company at a time.
 * Most public methods first call getWebLoginCred to load that company's login, password and
 * customer number from the Company table into the shared login, pwd and CustomerId fields, then
 * call auth.PingManPlan, and call the matching ws method only if both succeed, often after turning
 * local user and requirement ids into their Web ids. When the credentials or the ping fail,
 * several methods instead write the call into the WsPool table through addToPool, tagged with a
 * function number and up to fifteen string parameters, and set a warning on result. flushWsPool
 * later reads WsPool back, rebuilds each call from its function number and parameters, and removes
 * each row it replays. Every connection opened in this class uses the second connection string in
 * the configuration file.
 */
namespace se.alvotix.FreeManPlan.Communicator
{
    using System;
    using System.Data;
    using clManPlan = se.alvotix.FreeManPlan;
    using System.Data.SqlClient;
    using System.Configuration;

    /// <summary>
    /// Each instance creates its own ws and auth objects. The credential fields are reloaded at the
    /// start of each call, not once per instance, so one instance can serve several companies in
    /// turn; each call overwrites the values left by the one before.
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// Receives every remote call made by the public methods and by the replays in flushWsPool.
        /// </summary>
        private localhost.ManPlanWS12 ws = new localhost.ManPlanWS12();
        /// <summary>
        /// Passed by ref as the status argument of every remote call. It is separate from the
        /// result that callers pass in, so errors a caller can see come only from the local catch
        /// blocks and the warning branches.
        /// </summary>
        private localhost.result res = new localhost.result();
        /// <summary>
        /// Written and read only by the function 10 replay in flushWsPool. Inside
        /// editRequirementOnWeb, its updType parameter hides this field.
        /// </summary>
        private localhost.UpdateType updType;
        /// <summary>
        /// login and pwd are passed by ref into getWebLoginCred, which overwrites them with the
        /// company's stored values. An empty value in either one makes that lookup report failure.
        /// </summary>
        private string login = "";
        private string pwd = "";
        /// <summary>
        /// Only a true return from its PingManPlan lets a method make its remote call. A false
        /// return sends the method to its pool or warning branch.
        /// </summary>
        private Authenticate auth = new Authenticate();
        /// <summary>
        /// Filled from Company.ManPlanCustomerNo. Most remote calls get it as text, but
        /// ws.TypeOfReq takes it as an int, and ws.publishSpells takes it both as text and again as
        /// an int.
        /// </summary>
        private int CustomerId;
        /// <summary>
        /// Serves as the return value only for sendMessage and addUserToReq, and
        /// getAllRequstForWork writes it once. Every other method declares a local ret that hides
        /// it.
        /// </summary>
        private bool ret;


        /// <summary>
        /// The default constructor
        /// </summary>
        /// <returns>
        /// nil
        /// </returns>
        public Messages()
        {
        }


        /// <summary>
        /// This funktion is used to send mesages to users. It will select users for event and send messages by SMS everone of them.
        /// </summary>
        /// <param name="CompanyId">Users company Id</param>
        /// <param name="msgTxt">The message text</param>
        /// <param name="telNo">The ManPlan users, whom whoule recivie messages</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool sendMessage(int CompanyId, string telNo, string msgTxt, ref result result)
        {
            // Reset here because the field would otherwise still hold the outcome of the previous
            // call on this instance.
            ret = false;
            try
            {

                // The ref arguments are the instance fields, so the loaded credentials stay on the
                // object, and the ping and the remote call below use them from there.
                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd,this.CustomerId.ToString());
                }

                if ((pinged == true) && (logindata != false))
                {
                    // The boolean from ws.SendSMS becomes the return value without change.
                    ret = this.ws.SendSMS(this.login, this.pwd,this.CustomerId.ToString(), telNo, msgTxt, ref this.res);
                }
                else
                {
                    //Spara intill message pool ändra data returnera false
                    addToPool(14, this.login, this.pwd, this.CustomerId.ToString(), telNo, msgTxt, "", "", "", "", "", "", "", "", "", "");
                    // The pooled row is function 14: p1 to p3 hold the credentials, p4 the phone
                    // number and p5 the text, which flushWsPool passes back to ws.SendSMS in that
                    // order. The method still returns false and sets a warning even though the
                    // call was stored for later.
                    ret = false;
                    result.err = ErrorType.Varning;
                    result.res = 1358;
                }
            }
            catch (Exception e)
            {
                // getWebLoginCred and addToPool catch their own exceptions, so this catch receives
                // failures from the ping or the remote call. It puts the exception text into
                // result.msg and sets result.res to 0.
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            return ret;
        }



        /// <summary>
        /// This function adds a user to a existing requirement.
        /// </summary>
        /// <param name="CompanyId">The companyId</param>
        /// <param name="ManPlanUserId">The user to add</param>
        /// <param name="ReqId">The existing requirement</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool addUserToReq(int CompanyId, int ManPlanUserId, int ReqId, ref result result)
        {
            ret = false;

            // The connection is closed after the lookups and again in finally, so an exception in
            // either query still releases it. Calling Close on a SqlConnection that is already
            // closed has no effect.
            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand cmdGet = new SqlCommand("", cn);

            try
            {
                cn.Open();
                cmdGet.CommandText = "Select WebUserId from ManPlanUser where UserId = @UserId";
                // Both queries share cmdGet. The @UserId parameter is not cleared before the
                // second query, so that query runs with both parameters attached but uses only
                // @ReqId.
                cmdGet.Parameters.AddWithValue("@UserId", ManPlanUserId);
                // Convert.ToInt32 turns a null scalar (no matching ManPlanUser row) into 0. The
                // direct cast on the next query throws when no Requirement row matches, and that
                // exception lands in the catch below.
                int webUserId = Convert.ToInt32(cmdGet.ExecuteScalar());

                cmdGet.CommandText = "Select WebReqId from Requirement where ReqId = @ReqId";
                cmdGet.Parameters.AddWithValue("@ReqId", ReqId);
                int webReqId = (int)cmdGet.ExecuteScalar();

                // Closed before the credential lookup so the connection is not held open during
                // the ping and the remote call.
                cn.Close();

                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }

                if ((pinged == true) && (logindata != false))
                {
                    // The remote call gets the translated Web ids, not the local UserId and ReqId,
                    // and takes the requirement id before the user id.
                    ret = this.ws.addUserToReq(this.login, this.pwd, this.CustomerId.ToString(), webReqId, webUserId, ref this.res);
                }
                else
                {
                    //Spara intill message pool ändra data returnera false
                    addToPool(15, this.login, this.pwd, this.CustomerId.ToString(), webReqId.ToString(), webUserId.ToString(), "", "", "", "", "", "", "", "", "", "");
                    // Pooled as function 15 with p4 the Web requirement id and p5 the Web user id,
                    // the same order in which flushWsPool passes them to ws.addUserToReq. The ids
                    // are resolved before the credential check, so a pooled row already holds Web
                    // ids and needs no database lookup at replay.
                    ret = false;
                    result.err = ErrorType.Varning;
                    result.res = 1359;
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            finally
            {
                cn.Close();
            }
            return ret;
        }


        /// <summary>
        /// This function sends a request to work from ManPlan.
        /// </summary>
        /// <param name="CompanyId">The companyId</param>
        /// <param name="ManPlanUserId">The user to add</param>
        /// <param name="ReqId">The existing requirement</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool sendRequestForWork(int CompanyId, int ManPlanUserId, int ReqId, ref result result)
        {
            bool ret = false;

            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());

            try
            {
                cn.Open();
                // Same lookup pair as in addUserToReq: a missing user gives Web id 0, and a
                // missing requirement throws at the cast.
                SqlCommand cmdGet = new SqlCommand("Select WebUserId from ManPlanUser where UserId = @UserId", cn);
                cmdGet.Parameters.AddWithValue("@UserId", ManPlanUserId);
                int webUserId = Convert.ToInt32(cmdGet.ExecuteScalar());

                cmdGet.CommandText = "Select WebReqId from Requirement where ReqId = @ReqId";
                cmdGet.Parameters.AddWithValue("@ReqId", ReqId);
                int webReqId = (int)cmdGet.ExecuteScalar();

                cn.Close();

                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }

                if ((pinged == true) && (logindata != false))
                {
                    // This method always sends by SMS to the selected user. Here webUserId comes
                    // before webReqId, the reverse of the order in addUserToReq.
                    ret = this.ws.SendRequestToWork(this.login, this.pwd, this.CustomerId.ToString(), localhost.SendMessageBy.SMS, localhost.SendMessageTo.SelectedUser, webUserId, webReqId, ref this.res);
                }
                else
                {
                    //Spara intill message pool ändra data returnera false
                    addToPool(13, this.login, this.pwd, this.CustomerId.ToString(), "" + localhost.SendMessageBy.SMS + "", "" + localhost.SendMessageTo.SelectedUser + "", "" + webUserId + "", "" + webReqId + "", "", "", "", "", "", "", "", "");
                    // Function 13 stores the two enum values as their member names through string
                    // concatenation, for example "SMS" and "SelectedUser", followed by the Web
                    // user id and the Web requirement id as text. flushWsPool turns the names back
                    // with Enum.Parse, so renaming those enum members would make rows already
                    // pooled fail to parse.
                    ret = false;
                    result.err = ErrorType.Varning;
                    result.res = 1357;
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            finally
            {
                cn.Close();
            }
            return ret;
        }


        /// <summary>
        /// This function sends confirmation mesages from ManPlan.
        /// </summary>
        /// <param name="CompanyId">The companyId</param>
        /// <param name="ManPlanUserId">The user to add</param>
        /// <param name="ReqId">The existing requirement</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool sendConfirmationToWork(int CompanyId, int ManPlanUserId, int ReqId, ref result result)
        {
            bool ret = false;

            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());

            try
            {
                cn.Open();
                SqlCommand cmdGet = new SqlCommand("Select WebUserId from ManPlanUser where UserId = @UserId", cn);
                cmdGet.Parameters.AddWithValue("@UserId", ManPlanUserId);
                int webUserId = Convert.ToInt32(cmdGet.ExecuteScalar());

                cmdGet.CommandText = "Select WebReqId from Requirement where ReqId = @ReqId";
                cmdGet.Parameters.AddWithValue("@ReqId", ReqId);
                int webReqId = (int)cmdGet.ExecuteScalar();

                cn.Close();

                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }

                if ((pinged == true) && (logindata != false))
                {
                    // SendConfirmation takes the Web user id before the Web requirement id.
                    ret = this.ws.SendConfirmation(this.login, this.pwd, this.CustomerId.ToString(), webUserId, webReqId, ref this.res);
                }
                else
                {
                    //Spara intill message pool ändra data returnera false
                    addToPool(12, this.login, this.pwd, this.CustomerId.ToString(), "" + webUserId + "", "" + webReqId + "", "", "", "", "", "", "", "", "", "", "");
                    // Pooled as function 12 with p4 the Web user id and p5 the Web requirement id.
                    // At replay, flushWsPool converts both back with Convert.ToInt32.
                    ret = false;
                    result.err = ErrorType.Varning;
                    result.res = 1355;
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            return ret;
        }


        /// <summary>
        /// This funktion is syncronize the Messages
        /// </summary>
        /// <param name="from">The defined start DateTime</param>
        /// <param name="to">The defined end DateTime</param>
        /// <param name="CompanyId">The users company which sends data</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>  
        ///
        public bool getMessage(int CompanyId, DateTime from, DateTime to, ref result result)
        {
            bool ret = false;

            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            DataSet ds = new DataSet();

            try
            {
                // Unlike the send methods, this one skips the ping and calls the service as soon
                // as the credentials load. A failed load returns false, and result is written only
                // if the lookup itself threw.
                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                if (logindata == false)
                {
                    return false;
                }

                // from and to are passed on unchanged; the returned rows are not filtered by date
                // here.
                ds = this.ws.GetMessages(this.login, this.pwd,this.CustomerId.ToString(), from, to, ref this.res);


                // If no tables come back, the local messages table is left untouched and the
                // method returns false without setting result.
                if (ds.Tables.Count > 0)
                {
                    cn.Open();
                    // The whole local messages table is emptied before the rows are copied in.
                    // After success it holds only the rows of the first returned table, not a
                    // merge with its earlier contents.
                    SqlCommand cmdIns = new SqlCommand("Delete from messages", cn);
                    cmdIns.ExecuteNonQuery();

                    DateTime sentDate = new DateTime();

                    // Only the first returned table is copied.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (dr["SentDate"] != DBNull.Value)
                        {
                            sentDate = (DateTime)dr["SentDate"];
                        }

                        // Every column except SentDate is added as its string form, and SQL Server
                        // converts each text to the column's type. A DBNull value becomes an empty
                        // string, not NULL.
                        cmdIns.CommandText = "Insert into Messages (MessageId,SentDate,ReqId,ActivityId,UserId,CompanyId,MobileNo,AnswerFromMobileNo,Email,EmailSubject,MessageText,RecivedAnswer,RecivedDate,Answer,MessageType,SentBy,MessageSuccess,ErrorMsg,MessageSent,SmsReceipt) Values(@MessageId,@SentDate ,@ReqId,@ActivityId,@UserId,@CompanyId,@MobileNo,@AnswerFromMobileNo,@Email,@EmailSubject,@MessageText,@RecivedAnswer,@RecivedDate,@Answer,@MessageType,@SentBy,@MessageSuccess,@ErrorMsg,@MessageSent,@SmsReceipt)";
                        cmdIns.Parameters.AddWithValue("@MessageId", dr["MessageId"].ToString());
                        cmdIns.Parameters.AddWithValue("@ReqId", dr["ReqId"].ToString());
                        cmdIns.Parameters.AddWithValue("@ActivityId", dr["ActivityId"].ToString());
                        cmdIns.Parameters.AddWithValue("@UserId", dr["UserId"].ToString());
                        cmdIns.Parameters.AddWithValue("@CompanyId", dr["CompanyId"].ToString());
                        cmdIns.Parameters.AddWithValue("@MobileNo", dr["MobileNo"].ToString());
                        cmdIns.Parameters.AddWithValue("@AnswerFromMobileNo", dr["AnswerFromMobileNo"].ToString());
                        cmdIns.Parameters.AddWithValue("@Email", dr["Email"].ToString());
                        cmdIns.Parameters.AddWithValue("@EmailSubject", dr["EmailSubject"].ToString());
                        // MessageText is the only value that is trimmed.
                        cmdIns.Parameters.AddWithValue("@MessageText", dr["MessageText"].ToString().Trim());
                        cmdIns.Parameters.AddWithValue("@RecivedAnswer", dr["RecivedAnswer"].ToString());
                        cmdIns.Parameters.AddWithValue("@RecivedDate", dr["RecivedDate"].ToString());
                        cmdIns.Parameters.AddWithValue("@Answer", dr["Answer"].ToString());
                        cmdIns.Parameters.AddWithValue("@MessageType", dr["MessageType"].ToString());
                        cmdIns.Parameters.AddWithValue("@SentBy", dr["SentBy"].ToString());
                        cmdIns.Parameters.AddWithValue("@MessageSuccess", dr["MessageSuccess"].ToString());
                        cmdIns.Parameters.AddWithValue("@ErrorMsg", dr["ErrorMsg"].ToString());
                        cmdIns.Parameters.AddWithValue("@MessageSent", dr["MessageSent"].ToString());
                        cmdIns.Parameters.AddWithValue("@SmsReceipt", dr["SmsReceipt"].ToString());
                        cmdIns.Parameters.Add("@SentDate", SqlDbType.DateTime).Value = sentDate;
                        cmdIns.ExecuteNonQuery();
                        // Required because the same command is reused for every row; without it
                        // each row would add a second set of the same parameter names to the
                        // command.
                        cmdIns.Parameters.Clear();
                    }
                    cn.Close();
                    ret = true;
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            finally
            {
                cn.Close();
            }
            return ret;
        }


        /// <summary>
        /// This funktion is used to synchronize requirements with Web
        /// </summary>
        /// <param name="CompanyId">The users company</param>
        /// <param name="EventId">Use it to match oder objects</param>
        /// <param name="ReqId">Existing objectid. if it's 0 -> doesn't exist</param>
        /// <param name="updType">Only used when Event deletes</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool editRequirementOnWeb(int CompanyId, int EventId, int ReqId, ref result result, localhost.UpdateType updType)
        {
            bool ret = false;
            try
            {
                // The event and the requirement are loaded before the credential check, so both
                // the remote call and the pooled row can use their fields.
                clEvent oEvent = new clEvent();
                oEvent.getEventInfo(EventId);

                clReq oReq = new clReq();
                oReq.getReqInfo(ReqId);

                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }

                if ((pinged == true) && (logindata != false))
                {
                    // The text sent joins the requirement description and the event description
                    // with one space. The event's start time is passed beside the requirement's
                    // own from and to times. The literals 2 and 0 are also written into the pooled
                    // row as p9 and p10.
                    int webReqId = ws.editRequirement(this.login, this.pwd, this.CustomerId.ToString(), oReq.WebReqId, oEvent.FromTime, oReq.WebTypeOfReqId, oReq.FromTime, oReq.ToTime, 2, 0, oReq.Description + " " + oEvent.Description, oReq.NoOfReq, oEvent.EventName, ref this.res, updType);

                    // Only an insert returns a new Web id that must be kept locally; for updates
                    // and deletes the return value is ignored. updateReq saves that id, so later
                    // edits pass the same WebReqId to the service.
                    if (updType == localhost.UpdateType.Insert)
                    {
                        oReq.WebReqId = webReqId;
                        oReq.updateReq();
                    }
                    ret = true;
                }
                else
                {
                    //Spara intill message pool ändra data returnera false
                    if (oReq.WebReqId == 0)
                    {
                        // Only a requirement without a Web id is pooled, so p4 of a function 10
                        // row is always "0". p14 holds updType as its integer value and p15 the
                        // local ReqId, which flushWsPool uses to reload the requirement and store
                        // the id an insert returns. Dates are written with DateTime.ToString and
                        // read back with Convert.ToDateTime, both under the current culture.
                        addToPool(10, this.login, this.pwd,this.CustomerId.ToString(), oReq.WebReqId.ToString(), oEvent.FromTime.ToString(), oReq.WebTypeOfReqId.ToString(), oReq.FromTime.ToString(), oReq.ToTime.ToString(), "2", "0", oReq.Description + " " + oEvent.Description, oReq.NoOfReq.ToString(), oEvent.EventName, ((int)updType).ToString(), ReqId.ToString());
                    }
                    ret = false;
                    result.err = ErrorType.Varning;
                    result.res = 1354;
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// This function delete a requirement and will also call for a subroutine to delete the requirement at ManPlan's server.
        /// </summary>
        /// <param name="CompanyId">Users company</param>
        /// <param name="EventId">The event to be deleted</param>
        /// <param name="result">ErrorMsg</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        ///
        public bool delEvent(int CompanyId, int EventId, ref result result)
        {
            bool ret = false;
            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());

            try
            {
                int webReqId = 0;

                DataSet dstemp = new DataSet();
                // Reads every requirement of the event into dstemp. Fill opens and closes the
                // connection itself, so cn is never opened explicitly in this method.
                SqlCommand cmdGet = new SqlCommand("Select * from Requirement where EventId = @EventId", cn);
                cmdGet.Parameters.AddWithValue("@EventId", EventId);
                SqlDataAdapter adpGet = new SqlDataAdapter(cmdGet);
                adpGet.Fill(dstemp);

                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }

                if ((pinged == true) && (logindata != false))
                {

                    // Each row triggers a full editRequirementOnWeb call with UpdateType.Delete,
                    // which reloads the credentials, pings again and writes into the same result.
                    // Its return value is discarded, so ret becomes true once the loop ends.
                    foreach (DataRow dr in dstemp.Tables[0].Rows)
                    {
                        webReqId = Convert.ToInt32(dr["WebReqId"]);

                        localhost.UpdateType updType = localhost.UpdateType.Delete;

                        this.editRequirementOnWeb(CompanyId, EventId, Convert.ToInt32(dr["ReqId"]), ref result, updType);
                    }
                    ret = true;
                }
                else
                {
                    //put on WS pool
                    foreach (DataRow dr in dstemp.Tables[0].Rows)
                    {
                        // Offline, each requirement is pooled as function 11 with only its Web id
                        // in p4, and flushWsPool replays it as a delete. An event with no
                        // requirement rows pools nothing but still returns the warning.
                        webReqId = Convert.ToInt32(dr["WebReqId"]);
                        addToPool(11, this.login, this.pwd, this.CustomerId.ToString(), webReqId.ToString(), "", "", "", "", "", "", "", "", "", "", "");
                    }
                    ret = false;
                    result.err = ErrorType.Varning;
                    result.res = 1356;
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            finally
            {
                cn.Close();
            }
            return ret;
        }

        /// <summary>
        /// This funktion is used to get answers for a coresponding requirement 
        /// </summary>
        /// <param name="CompanyId">The users company which sends data</param>
        /// <param name="ReqId">The requirementId</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// DataSet - The answers for the requirement
        /// </returns>
        public DataSet getAllRequstForWork(int CompanyId, int ReqId, ref result result)
        {
            // This method has no try block. getWebLoginCred catches its own exceptions, but an
            // exception from the ping or from ws.getAnswersForReqId reaches the caller. On every
            // other failure an empty DataSet is returned, and result.retStatus tells the caller
            // which case occurred.
            DataSet ds = new DataSet();

            bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);
            
            bool pinged = false;
            if (logindata == true)
            {
                pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                if (pinged)
                {
                    // ReqId goes to the service exactly as received, without translation to a Web
                    // requirement id.
                    ds = this.ws.getAnswersForReqId(this.login, this.pwd, this.CustomerId.ToString(), ReqId, ref this.res);
                    result.retStatus = true;
                }
                else
                {
                    result.retStatus = false;
                    result.err = ErrorType.Varning;
                    result.res = 1367;
                }
            }
            else
            {
                // Two different warning codes separate missing credentials from a failed ping.
                result.retStatus = false;
                ret = false;
                result.err = ErrorType.Varning;
                result.res = 1215;
            }
            return ds;
        }

        /// <summary>
        /// Send login credintials to user via SMS
        /// </summary>
        /// <param name="CompanyId">The users company which sends data</param>
        /// <param name="webUserId">Subcontractor which shuld get an SMS with login infromation</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool sendLoginToUser(int CompanyId, int webUserId, ref result result)
        {
            bool ret = false;

            // When the credentials or the ping fail, nothing is pooled and this method writes no
            // warning into result; it just returns false.
            bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

            bool pinged = false; 
            if (logindata == true)
            {
                pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
            }
            

            if ((pinged) && (logindata != false))
            {

                ret = this.ws.sendLoginToUser(this.login, this.pwd, this.CustomerId.ToString(), webUserId, ref this.res);
            }
            else
            {
                ret = false;
            }


            return ret;

        }


        /// <summary>
        /// Synchornize the requirement table
        /// </summary>
        /// <param name="CompanyId">The users company which sends data</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool getSyncedRequirement(int CompanyId,ref DataSet ds, ref result result)
        {
            // ret starts as true, so a company whose every type already has a Web id gets true
            // without any remote call. Otherwise ret holds the outcome for the last row that
            // needed a Web id.
            bool ret = true;
                 
            // This method has no try block, so any database or remote exception reaches the
            // caller. The caller's DataSet receives a TypeOfReq table with this company's rows as
            // they were read; the writes below do not change WebTypeOfReqId in that table.
            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand cmdGet = new SqlCommand("Select * from TypeOfReq where CompanyId = @CompanyId", cn); 
            cmdGet.Parameters.AddWithValue("@CompanyId", CompanyId);
            SqlDataAdapter adpGet = new SqlDataAdapter(cmdGet);
            adpGet.Fill(ds, "TypeOfReq");

          
            foreach (DataRow dr in ds.Tables["TypeOfReq"].Rows)
			{
                int typeOfReqId = Convert.ToInt32(dr["TypeOfReqId"]);
                int webTypeOfReqId = 0;
                if(dr["WebTypeOfReqId"] != DBNull.Value)
                {
                    webTypeOfReqId = Convert.ToInt32(dr["WebTypeOfReqId"]);
                }

                // A row whose WebTypeOfReqId is NULL and a row whose value is 0 both count as not
                // yet on the web.
                if (webTypeOfReqId == 0)
                {
                    // The credentials are loaded and the ping repeated for each row that is not
                    // yet synced, not once per call.
                    bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);
 
                    bool pinged = false;
                    if (logindata == true)
                    {
                        pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                    }

                    if ((pinged == true) && (logindata != false))
                    {
                        // Registered with UpdateType.Insert and id 0, and the returned Web id is
                        // written back to the local row at once.
                        int webid = this.ws.TypeOfReq(this.login, this.pwd,this.CustomerId, localhost.UpdateType.Insert, 0, dr["Description"].ToString(),ref this.res);
                        // cmdGet is reused for the update. Its parameters are cleared so the
                        // @CompanyId from the select is dropped, and the connection is opened and
                        // closed around each update because Fill left it closed.
                        cmdGet.Connection.Open();
                        cmdGet.CommandText = "Update TypeOfReq set WebTypeOfReqId = @WebTypeOfReqId where TypeOfReqId = @TypeOfReqId";
                        cmdGet.Parameters.Clear();
                        cmdGet.Parameters.AddWithValue("@WebTypeOfReqId", webid);
                        cmdGet.Parameters.AddWithValue("@TypeOfReqId", typeOfReqId);
                        cmdGet.ExecuteNonQuery();
                        cmdGet.Connection.Close();
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                        result.err = ErrorType.Varning;
                        result.res = 1360;
                    }
                }                
			}
            return ret;
        }


        /// <summary>
        /// Get manplanusers from web
        /// </summary>
        /// <param name="CompanyId">The users company which sends data</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// DataSet
        /// </returns>
        public DataSet getManPlanUsers(int CompanyId, ref result result)
        {
            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            DataSet ret = new DataSet();

            try
            {
                // No ping is made here. Every exception is swallowed and, like a failed credential
                // load, yields the empty DataSet created above, and this method itself never
                // writes into result.
                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);
                if (logindata == true)
                {
                ret = this.ws.GetManPlanUsers(this.login, this.pwd, this.CustomerId.ToString(), ref this.res);
                }

                return ret;
            }
            catch (Exception)
            {
                return ret;
            }
        }


        /// <summary>
        /// Export Users to Web
        /// </summary>
        /// <param name="user">The ManPlanUser</param>
        /// <param name="CompanyId">The users company which sends data</param>
        /// <param name="errMsg">Error msg</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool exportUserToWeb(int CompanyId, ref clManPlan.ClPlanUser user, ref string errMsg, ref result result)
        {
            bool ret;
            int UserId = 0;

            try
            {

                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }


                if ((pinged == true) && (logindata != false))
                {
                    // On success user.UserId is replaced with the id that ImportUser returns
                    // through its ref argument. When the call is pooled instead, flushWsPool
                    // writes that id into ManPlanUser.WebUserId for the local user.
                    ret = this.ws.ImportUser(this.login, this.pwd, this.CustomerId.ToString(), user.FirstName, user.LastName, user.TelNo, user.MobilNo, user.PostalAddress, user.PostalCode, user.Street, user.Email, user.PersonalId, ref UserId, ref this.res);
                    user.UserId = UserId;
                    ret = true;
                }
                else
                {
                    // Queued as function 16. p1-p3 are the credentials and p4-p12 the user fields
                    // in the order ImportUser takes them. p13 carries the local user id as text,
                    // p14 the CompanyId.
                    addToPool(16, this.login, this.pwd, this.CustomerId.ToString(), user.FirstName, user.LastName, user.TelNo, user.MobilNo, user.PostalAddress, user.PostalCode, user.Street, user.Email, user.PersonalId, "" + user.UserId + "", CompanyId.ToString(), "");

                    ret = false;
                    result.err = ErrorType.Varning;
                    result.res = 1361;
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Import Users to Web
        /// </summary>
        /// <param name="CompanyId">The users company which sends data</param>
        /// <param name="user">The ManPlanUser</param>
        /// <param name="errMsg">Error msg</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool importUserFromWeb(int CompanyId, ref clManPlan.ClPlanUser user, ref string errMsg, ref result result)
        {
            bool ret;

            se.alvotix.FreeManPlan.Communicator.localhost.ClPlanUser webuser = new se.alvotix.FreeManPlan.Communicator.localhost.ClPlanUser();

            try
            {

                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }

                if ((pinged == true) && (logindata != false))
                {
                    // The lookup uses user.UserId as given. Every field assigned below, UserId
                    // included, is then replaced from webuser, and any ClPlanUser field not
                    // assigned here keeps its local value.
                    ret = this.ws.GetManPlanUser(this.login, this.pwd, this.CustomerId.ToString(), user.UserId, ref webuser, ref this.res);

                    user.UserId = webuser.UserId;
                    user.TelNo = webuser.TelNo;
                    user.Street = webuser.Street;
                    user.ShareEmployee = webuser.ShareEmployee;
                    user.PostalCode = webuser.PostalCode;
                    user.PostalAddress = webuser.PostalAddress;
                    user.PersonalId = webuser.PersonalId;
                    user.PersonalDesc = webuser.PersonalDesc;
                    user.MobilNo = webuser.MobilNo;
                    user.LastName = webuser.LastName;
                    user.HourSallary = webuser.HourSallary;
                    user.FirstName = webuser.FirstName;
                    user.Email = webuser.Email;
                    user.CompanyId = webuser.CompanyId;

                }
                else
                {
                    // Uses the same warning code as exportUserToWeb.
                    ret = false;
                    result.err = ErrorType.Varning;
                    result.res = 1361;
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Sync local and remote users
        /// </summary>
        /// <param name="CompanyId">The users company which sends data</param>
        /// <param name="webManPlanUserId">The user id on web</param>
        /// <param name="sync">Synchronize</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool regUserSync(int CompanyId, int webManPlanUserId, int sync, ref result result)
        {
            bool ret = false;
            try
            {
                bool logindata = this.getWebLoginCred(CompanyId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }

                // A failed ping or credential load returns false without a warning in result; only
                // exceptions are reported there. The service gets sync before webManPlanUserId,
                // the reverse of this method's parameter order.
                if (pinged)
                {
                    if (logindata)
                    {
                        ret = this.ws.RegUserSync(this.login, this.pwd, this.CustomerId.ToString(), sync, webManPlanUserId, ref this.res);
                        if (!ret)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Get login credancials from database
        /// </summary>
        /// <param name="CompanyId">The users company which sends data</param>
        /// <param name="login">Login String</param>
        /// <param name="pwd">Pwsd String</param>
        /// <param name="CustomerId">The CustomerNo</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - Return true if classData has been initlized
        /// </returns>
        private bool getWebLoginCred(int CompanyId, ref string login, ref string pwd, ref int CustomerId, ref result result)
        {
            // Callers pass the instance fields as the ref arguments, so this method writes the
            // loaded values straight into the object's state.
            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());

            SqlCommand cmdGet = new SqlCommand("", cn);

            bool ret = false;

            try
            {
                cn.Open();
                cmdGet.CommandText = "Select ManPlanCustomerNo,ManPlanLogin,ManPlanPwd from Company where CompanyId = @CompanyId";
                cmdGet.Parameters.AddWithValue("@CompanyId", CompanyId);
                SqlDataAdapter adpGet = new SqlDataAdapter(cmdGet);
                DataSet dsTemp = new DataSet();
                adpGet.Fill(dsTemp);

                // Each matching row overwrites the ref arguments, so if several Company rows share
                // the id, the last one wins. With no matching row, the arguments keep whatever
                // they held before the call.
                foreach (DataRow dr in dsTemp.Tables[0].Rows)
                {
                    login = dr["ManPlanLogin"].ToString();
                    pwd = dr["ManPlanPwd"].ToString();
                    // A NULL customer number makes Convert.ToInt32 throw, and the catch below
                    // turns that into a false return.
                    CustomerId = Convert.ToInt32(dr["ManPlanCustomerNo"]);
                }
                cn.Close();

                // Success needs both login and pwd to be non-empty strings. The customer number is
                // not checked, so 0 passes.
                if (login != "" && pwd != "")
                {
                    ret = true;
                }
            }
            catch (Exception e)
            {
                // result is written only when an exception occurs. An empty login or password
                // returns false and leaves result untouched.
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            finally
            {
                cn.Close();
            }
            return ret;
        }

        /// <summary>
        /// Save objects in WebServices pool
        /// </summary>
        /// <param name="wsFunc">The WebServices Function Id</param>
        /// <param name="p1-p15">Object class variables</param>
        /// <returns>
        /// bool - Return true if classData has been initlized
        /// </returns>
        private bool addToPool(int wsFunc, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10, string p11, string p12, string p13, string p14, string p15)
        {
            bool ret = false;
            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());

            SqlCommand cmdIns = new SqlCommand("", cn);

            try
            {
                cn.Open();
                // getNextWsPoolId opens its own connection and returns MAX(PoolId)+1, or 1 when
                // the pool is empty.
                int PoolId = this.getNextWsPoolId();

                // RetryNo is always inserted as 0, and RequestDate is the local time of the
                // insert.
                cmdIns.CommandText = @"Insert into WsPool(PoolId,RequestDate,WsFunction,RetryNo,param1,param2,param3,param4,param5,param6,param7,param8,param9,param10,param11,param12,param13,param14,param15)Values(@PoolId,@RequestDate,@WsFunction,'0',@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15)";
                cmdIns.Parameters.AddWithValue("@PoolId", PoolId);
                cmdIns.Parameters.AddWithValue("@RequestDate", DateTime.Now);
                cmdIns.Parameters.AddWithValue("@WsFunction", wsFunc);
                // Null arguments are stored as empty strings. At replay each column is read back
                // with ToString and converted to the type the target call needs.
                cmdIns.Parameters.AddWithValue("@p1", p1 ?? "");
                cmdIns.Parameters.AddWithValue("@p2", p2 ?? "");
                cmdIns.Parameters.AddWithValue("@p3", p3 ?? "");
                cmdIns.Parameters.AddWithValue("@p4", p4 ?? "");
                cmdIns.Parameters.AddWithValue("@p5", p5 ?? "");
                cmdIns.Parameters.AddWithValue("@p6", p6 ?? "");
                cmdIns.Parameters.AddWithValue("@p7", p7 ?? "");
                cmdIns.Parameters.AddWithValue("@p8", p8 ?? "");
                cmdIns.Parameters.AddWithValue("@p9", p9 ?? "");
                cmdIns.Parameters.AddWithValue("@p10", p10 ?? "");
                cmdIns.Parameters.AddWithValue("@p11", p11 ?? "");
                cmdIns.Parameters.AddWithValue("@p12", p12 ?? "");
                cmdIns.Parameters.AddWithValue("@p13", p13 ?? "");
                cmdIns.Parameters.AddWithValue("@p14", p14 ?? "");
                cmdIns.Parameters.AddWithValue("@p15", p15 ?? "");
                cmdIns.ExecuteNonQuery();
                ret = true;
            }
            catch (Exception)
            { 
                //nothing to do...we tried
                ret = false;
            }
            finally
            {
                cn.Close();
            }
            return ret;
        }

        /// <summary>
        /// Empty the WebServices Function pool
        /// </summary>
        /// <returns>
        /// bool - Return true if classData has been initlized
        /// </returns>
        public bool flushWsPool()
        {
            // ret ends as the outcome of the last row processed, or true for an empty pool. An
            // exception stops the whole flush and returns false, leaving that row and every later
            // one in WsPool.
            bool ret = false;
            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand cmdIns = new SqlCommand("", cn);
            DataSet ds = new DataSet();
            // adp wraps cmdIns, and Fill opens and closes cn itself. The explicit Open calls below
            // serve only the per-row updates and deletes.
            SqlDataAdapter adp = new SqlDataAdapter(cmdIns);

            DateTime requestDate = DateTime.Now;
            int wsFunc = 0;

            string p1 = "";
            string p2 = "";
            string p3 = "";
            string p4 = "";
            string p5 = "";
            string p6 = "";
            string p7 = "";
            string p8 = "";
            string p9 = "";
            string p10 = "";
            string p11 = "";
            string p12 = "";
            string p13 = "";
            string p14 = "";
            string p15 = "";

            try
            {

                cmdIns.CommandText = "Select * from WsPool";
                // The query has no ORDER BY, so the replay order is not guaranteed to follow
                // PoolId or RequestDate.
                int Count = adp.Fill(ds, "wspool");

                if (Count > 0)
                {
                    foreach (DataRow dr in ds.Tables["wspool"].Rows)
                    {
                        // The direct casts need PoolId, RequestDate, WsFunction and RetryNo to be
                        // non-NULL; a NULL throws and ends the flush.
                        int PoolId = (int)dr["PoolId"];
                        requestDate = (DateTime)dr["RequestDate"];
                        wsFunc = (int)dr["WsFunction"];
                        int retryNo = (int)dr["RetryNo"];

                        p1 = dr["param1"].ToString();
                        p2 = dr["param2"].ToString();
                        p3 = dr["param3"].ToString();
                        p4 = dr["param4"].ToString();
                        p5 = dr["param5"].ToString();
                        p6 = dr["param6"].ToString();
                        p7 = dr["param7"].ToString();
                        p8 = dr["param8"].ToString();
                        p9 = dr["param9"].ToString();
                        p10 = dr["param10"].ToString();
                        p11 = dr["param11"].ToString();
                        p12 = dr["param12"].ToString();
                        p13 = dr["param13"].ToString();
                        p14 = dr["param14"].ToString();
                        p15 = dr["param15"].ToString();


                        //send object
                        switch (wsFunc)
                        {
                            // Function 10 rebuilds the editRequirement call from text: p4 to p13
                            // in the order editRequirementOnWeb wrote them, and p14 turned back
                            // into an UpdateType through its integer value. That UpdateType is
                            // assigned to the updType field for the test below.
                            case 10: { //edit req (connected to event)
                                    clReq oReq = new clReq();
                                    int webColId = ws.editRequirement(p1.ToString(), p2.ToString(), p3.ToString(), Convert.ToInt32(p4), Convert.ToDateTime(p5), Convert.ToInt32(p6), Convert.ToDateTime(p7), Convert.ToDateTime(p8), Convert.ToInt32(p9), Convert.ToInt32(p10), p11.ToString(), Convert.ToInt32(p12), p13.ToString(), ref this.res, updType = (localhost.UpdateType)Convert.ToInt32(p14));

                                    // p15 is the local ReqId, so after an insert the returned Web
                                    // id is stored on the local requirement, just as on the online
                                    // path.
                                    oReq.getReqInfo(Convert.ToInt32(p15));

                                    if (updType == localhost.UpdateType.Insert)
                                    {
                                        oReq.WebReqId = webColId;
                                        oReq.updateReq();
                                    }
                                    ret = true;
                                    break;
                                }
                            case 11:
                                {
                                    // Function 11 carries only the Web requirement id in p4. The
                                    // call is made with UpdateType.Delete, and the other arguments
                                    // are fixed placeholder values.
                                    ws.editRequirement(p1, p2, p3, Convert.ToInt32(p4), DateTime.Now, 0, DateTime.Now, DateTime.Now, 0, 0, "", 0, "", ref this.res, localhost.UpdateType.Delete);
                                    ret = true;
                                    break;
                                }
                            case 12:
                                {
                                    // p4 is the Web user id and p5 the Web requirement id, the
                                    // order in which sendConfirmationToWork stored them.
                                    ret = ws.SendConfirmation(p1.ToString(), p2.ToString(), p3.ToString(), Convert.ToInt32(p4), Convert.ToInt32(p5), ref this.res);

                                    ret = true;
                                    break;
                                }
                            case 13:
                                {
                                    // Enum.Parse turns the names stored by sendRequestForWork back
                                    // into values, for example "SMS" into SendMessageBy.SMS. A
                                    // name that no longer exists throws and ends the flush.
                                    ret = this.ws.SendRequestToWork(p1.ToString(), p2.ToString(), p3.ToString(), (localhost.SendMessageBy)Enum.Parse(typeof(localhost.SendMessageBy), p4), (localhost.SendMessageTo)Enum.Parse(typeof(localhost.SendMessageTo), p5), Convert.ToInt32(p6), Convert.ToInt32(p7), ref this.res);
                                    ret = true;

                                    break;
                                }
                            case 14:
                                {
                                    // p4 is the phone number and p5 the message text.
                                    ret = ws.SendSMS(p1.ToString(), p2.ToString(), p3.ToString(), p4.ToString(), p5.ToString(), ref this.res);
                                    ret = true;

                                    break;
                                }
                            case 15:
                                {
                                    // p4 is the Web requirement id and p5 the Web user id.
                                    ret = ws.addUserToReq(p1.ToString(), p2.ToString(), p3.ToString(), Convert.ToInt32(p4), Convert.ToInt32(p5), ref this.res);
                                    ret = true;

                                    break;
                                }
                            case 16:
                                {
                                    // p13 is the local user id. ImportUser replaces UserId through
                                    // its ref argument with the value the service hands back, and
                                    // regUserSync and the update below then use that value.
                                    int UserId = Convert.ToInt32(p13);
                                    ret = this.ws.ImportUser(p1.ToString(), p2.ToString(), p3.ToString(),
                                        p4.ToString(), p5.ToString(), p6.ToString(), p7.ToString(), p8.ToString(),
                                        p9.ToString(), p10.ToString(), p11.ToString(), p12.ToString(), ref UserId, ref this.res);

                                    ret = true;

                                    result res = new result();
                                    // regUserSync reloads the credentials for the company in p14,
                                    // as exportUserToWeb stored it, and sends sync 1. A fresh
                                    // result keeps that call's errors local to this row.
                                    ret = this.regUserSync(Convert.ToInt32(p14), UserId, 1, ref res);
                                    if (ret)
                                    {
                                        // Only when that sync succeeds is the local ManPlanUser
                                        // row linked to the returned id and flagged as
                                        // synchronized.
                                        cn.Open();
                                        cmdIns.CommandText = "Update ManPlanUser set WebUserId = @WebUserId, IsSynchronized = '1' where UserId = @UserId";
                                        cmdIns.Parameters.Clear();
                                        cmdIns.Parameters.AddWithValue("@WebUserId", UserId);
                                        cmdIns.Parameters.AddWithValue("@UserId", Convert.ToInt32(p13));
                                        cmdIns.ExecuteNonQuery();
                                        cn.Close();
                                    }

                                    break;
                                }
                            // An unknown function number skips the delete below, so its row stays
                            // in WsPool and is read again by every later flush.
                            default:
                                continue;
                        }
                        // Reached after every case that breaks, whatever ret holds, so a row is
                        // removed once its call returns without throwing.
                        cn.Open();
                        cmdIns.CommandText = "Delete from WsPool where PoolId = @PoolId";
                        cmdIns.Parameters.Clear();
                        cmdIns.Parameters.AddWithValue("@PoolId", PoolId);
                        cmdIns.ExecuteNonQuery();
                        cn.Close();
                    }
                }
                else
                {
                    // An empty pool counts as a successful flush.
                    ret = true;
                }
            }
            catch (Exception)
            {
                //nothing to do...we tried
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Get next WebServices Function pool id
        /// </summary>
        /// <returns>
        /// int - The number of last pool Id +1
        /// </returns>
        private int getNextWsPoolId()
        {
            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            // With rows present, for example a highest PoolId of 7, this returns 8. On an empty
            // table MAX yields NULL, ExecuteScalar returns DBNull, the int cast throws, and the
            // catch supplies 1.
            SqlCommand cmdGet = new SqlCommand("Select Max(PoolId) + 1 from WsPool", cn);
            // The connection is opened outside the try, so a connection failure here reaches
            // addToPool's catch, which then skips the insert.
            cn.Open();
            int nextPoolId = 1;
            try
            {
                nextPoolId = (int)cmdGet.ExecuteScalar();
            }
            catch
            {
                nextPoolId = 1;
            }
            cn.Close();
            return nextPoolId;
        }

        /// <summary>
        /// Delete Spell Schedule
        /// </summary>
        /// <param name="From">Der DateTime</param>
        /// <param name="To">Der DateTime</param>
        /// <param name="ComId">The users company which sends data</param>
        /// <param name="WebUserId">WebUserId</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool delSpellsForPeriod(DateTime From, DateTime To, int ComId, int webUserId, ref result result)
        {
            
            bool ret = false;
            try
            {
                // Uses ComId for the credential lookup. If the credentials or the ping fail, the
                // method returns false without a warning in result.
                bool logindata = this.getWebLoginCred(ComId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }

                if (pinged)
                {
                    if (logindata)
                    {
                        // From, To and webUserId go to the service unchanged.
                        ret = ws.deleteSpellForPeriod(this.login, this.pwd, this.CustomerId.ToString(), From, To, webUserId, ref this.res);
                        if (!ret)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Publish Spell Schedule
        /// </summary>
        /// <param name="sp">Spell Event object</param>
        /// <param name="result">Errormessages</param>
        /// <returns>
        /// bool - States the sucess or failure of the function
        /// </returns>
        public bool publishSpell(clSpell sp, ref result result)
        {
            bool ret = false;
            try
            {

                // The company comes from sp.ComId, not from a separate argument.
                bool logindata = this.getWebLoginCred(sp.ComId, ref this.login, ref this.pwd, ref this.CustomerId, ref result);

                bool pinged = false;
                if (logindata == true)
                {
                    pinged = auth.PingManPlan(this.login, this.pwd, this.CustomerId.ToString());
                }

                if (pinged)
                {
                    if (logindata)
                    {
                        // CustomerId is passed twice: as text with the credentials and again as an
                        // int after sp.Id. The break times follow as four from/to pairs in order.
                        ret = ws.publishSpells(this.login, this.pwd, this.CustomerId.ToString(), sp.Id, CustomerId,sp.TmpId, 
                            sp.ResourseName, sp.FromTime, sp.ToTime, sp.Break1FromTime, sp.Break1ToTime, 
                            sp.Break2FromTime, sp.Break2ToTime, sp.Break3FromTime, sp.Break3ToTime, 
                            sp.Break4FromTime, sp.Break4ToTime, sp.Comment, sp.Customer, 
                            ref this.res);
                    }
                }
                // Returns from inside the try with the remote result, or false when the
                // credentials or the ping failed. The return after the catch is reached only after
                // an exception.
                return ret;
            }
            catch (Exception e)
            {
                result.err = ErrorType.Exception;
                result.msg = e.Message;
                result.res = 0;
                ret = false;
            }
            return ret;
        }



    }
}
