/*
 * Holds one planning user's profile and moves it to and from SQL Server through stored procedures.
 * getUser fills the fields from two queries, saveUser inserts or updates from them, and
 * deleteUser, changeLogin and checkIfValidUser each run one procedure. checkIfValidUser uses a
 * connection passed in by the caller; the other four use the shared Con field and close it in
 * finally. Each method catches any exception, stores its message in errorMsg and returns false, so
 * callers should check the bool and then read ErrorMsg.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace se.alvotix.FreeManPlan
{
	public class ClPlanUser
	{
		/// <summary>
		/// Uses the connection string at index 1 of the configuration collection, chosen by
		/// position rather than by name. Every instance opens its own connection from it.
		/// </summary>
		SqlConnection Con=new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
		private string firstName;
		private string lastName;
		private int	userId;
		private string password;
		private string personalId;
		private string postalAddress;
		private string postalCode;
		private string street;
		private string email;
		private string login;
		private string errorMsg;
		private string telNo;
		private string mobilNo;
		private string personalDesc;
		private DateTime lastLogin;
		private string alias;
		private int companyId;
		private double hourSallary;
		private string company;
		private string logo;
		private bool shareEmployee;
		private string categories;
		private bool synchronized;
		private bool activeUser;
		private int inaccessibleCode;
		/// <summary>
		/// Both inaccessible dates start at construction time, and clear() does not reset them.
		/// After a getUser whose row has NULL here, they keep whatever value they held before.
		/// </summary>
		private	DateTime inaccessibleFrom = DateTime.Now;
		private DateTime inaccessibleTo = DateTime.Now;
		private int webUserId;
		/// <summary>
		/// These three dates default to 1 January 1900 and are only overwritten by non-NULL
		/// database values. clear() leaves them unchanged.
		/// </summary>
		private DateTime latestSpellsPublishedFrom = new DateTime(1900,1,1);
		private DateTime latestSpellsPublishedTo = new DateTime(1900,1,1);
		private DateTime timePublished = new DateTime(1900,1,1);


		public int WebUserId
		{
			set{ this.webUserId = value; }
			get{ return this.webUserId; }
		}
		public bool ActiveUser
		{
			set{ this.activeUser = value; }
			get{ return this.activeUser; }
		}
		public DateTime LatestSpellsPublishedFrom
		{
			set{ this.latestSpellsPublishedFrom = value; }
			get{ return this.latestSpellsPublishedFrom; }
		}
		public DateTime LatestSpellsPublishedTo
		{
			set{ this.latestSpellsPublishedTo = value; }
			get{ return this.latestSpellsPublishedTo; }
		}
		public DateTime TimePublished
		{
			set{ this.timePublished = value; }
			get{ return this.timePublished; }
		}
		
		public DateTime InaccessibleTo
		{
			set{ this.inaccessibleTo = value; }
			get{ return this.inaccessibleTo; }
		}
		public DateTime InaccessibleFrom
		{
			set{ this.inaccessibleFrom = value; }
			get{ return this.inaccessibleFrom; }
		}
		public int InaccessibleCode
		{
			set{ this.inaccessibleCode = value; }
			get{ return this.inaccessibleCode; }
		}
		
		public bool Syncronized
		{
			set{ this.synchronized = value; }
			get{ return this.synchronized; }
		}
		public string Categories
		{
			set{ this.categories = value; }
			get{ return this.categories; }
		}
		public bool ShareEmployee
		{
			set{ this.shareEmployee = value; }
			get{ return this.shareEmployee; }
		}
		public string Logo
		{
			set{ this.logo = value; }
			get{ return this.logo; }
		}
		public string Company
		{
			set{ this.company = value; }
			get{ return this.company; }
		}
		public int CompanyId
		{
			set{ this.companyId = value; }
			get{ return this.companyId; }
		}
		public string ErrorMsg
		{
			set{ this.errorMsg = value; }
			get{ return this.errorMsg;}
		}

		public string Alias
		{
			set{ this.alias = value; }
			get{ return this.alias; }
		}

		public string TelNo
		{
			set{ this.telNo = value; }
			get{ return this.telNo; }
		}
		public string MobilNo
		{
			set{ this.mobilNo = value; }
			get{ return this.mobilNo; }
		}

		public string PersonalDesc
		{
			set{ this.personalDesc = value; }
			get{ return this.personalDesc; }
		}

		public DateTime LastLogin
		{
			set{ this.lastLogin = value; }
			get{ return this.lastLogin; }
		}
		
		public string PersonalId
		{
			set{ this.personalId = value; }
			get{ return this.personalId;}
		}

		public string FirstName
		{
			set{ this.firstName = value; }
			get{ return this.firstName;}
		}
		public string LastName
		{
			set{ this.lastName = value; }
			get{ return this.lastName;}
		}
		public int UserId
		{
			set{ this.userId = value; }
			get{ return this.userId; }
		}
		public string Password
		{
			set{ this.password = value; }
			get{ return this.password; }
		}
		public string PostalAddress
		{
			set{ this.postalAddress = value; }
			get{ return this.postalAddress; }
		}
		public string PostalCode
		{
			set{ this.postalCode = value; }
			get{ return this.postalCode; }
		}
		public string Street
		{
			set{ this.street = value; }
			get{ return this.street;}
		}
		public double HourSallary
		{
			set{ this.hourSallary = value; }
			get{ return this.hourSallary; }
		}
		public string Email
		{
			set{ this.email = value;	}
			get{ return this.email; }
		}
		public string Login
		{
			set{ this.login = value;	}
			get{ return this.login; }
		}

		public ClPlanUser()
		{
		}

		/// <summary>
		/// The Con parameter hides the field of the same name, so the caller's connection is opened
		/// and closed here, not the instance's. The caller must pass a closed connection, or Open
		/// throws and the method returns false.
		/// </summary>
		public bool checkIfValidUser(SqlConnection Con)
		{
			SqlCommand Com=new SqlCommand("CheckIfValidUser",Con);
			Com.CommandType=CommandType.StoredProcedure;
			
			try
			{
				Com.Parameters.Clear();
				Com.Parameters.Add("@Alias",SqlDbType.VarChar);
				Com.Parameters["@Alias"].Value=alias;
				Com.Parameters.Add("@Pwd",SqlDbType.VarChar);
				Com.Parameters["@Pwd"].Value=password;
				Com.Parameters.Add("@ValidUser",SqlDbType.Bit);
				Com.Parameters["@ValidUser"].Direction=ParameterDirection.Output;

				Con.Open();
				Com.ExecuteNonQuery();

				// Reads the bit output of CheckIfValidUser. A failure during execution or
				// conversion goes to the catch and ends in false.
				return Convert.ToBoolean(Com.Parameters["@ValidUser"].Value);
			}
			catch(Exception Exp)
			{
				errorMsg=Exp.Message;
			}
			finally
			{
				Con.Close();
			}
			return false;
		}

		/// <summary>
		/// Returns true even when no row matches; the fields then keep the empty values set by
		/// clear(). Con is never opened here, because SqlDataAdapter.Fill opens a closed connection
		/// itself and closes it again.
		/// </summary>
		public bool getUser(int UserId)
		{
			try
			{
				// Resets most fields first, so a failed load does not leave a mix of the previous
				// user and the new one. Dates, webUserId, shareEmployee and categories are not
				// reset by clear().
				clear();
				SqlCommand Com=new SqlCommand("getUserInfo",Con);
				Com.CommandType=CommandType.StoredProcedure;
				Com.Parameters.AddWithValue("@UserId",UserId);
				
				DataSet dstUserList=new DataSet();
				SqlDataAdapter adpUserList=new SqlDataAdapter (Com);
				
				adpUserList.Fill( dstUserList, "UserInfo" );

				// If the procedure returns several rows, each row overwrites the fields and the
				// last row wins.
				foreach( DataRow myRow in dstUserList.Tables[ "UserInfo" ].Rows )
				{
					this.firstName=myRow["FirstName"].ToString().Trim();
					this.lastName=myRow["lastName"].ToString().Trim();
					this.userId=(int)myRow["userId"];
					this.companyId=(int)myRow["CompanyId"];
					this.personalId=myRow["personalId"].ToString().Trim();
					this.postalAddress=myRow["PostalAddress"].ToString().Trim();
					this.street=myRow["Street"].ToString().Trim();
					this.email=myRow["email"].ToString().Trim();
					this.postalCode=myRow["PostalCode"].ToString().Trim();
					this.telNo=myRow["telNo"].ToString().Trim();
					this.mobilNo=myRow["mobilNo"].ToString().Trim();
					this.personalDesc=myRow["personalDesc"].ToString().Trim();
					this.Company=myRow["Company"].ToString().Trim();
					this.logo=myRow["OrgLogo"].ToString().Trim();
					this.login=myRow["Login"].ToString().Trim();
					this.synchronized=Convert.ToBoolean(myRow["IsSynchronized"].ToString());
					this.activeUser=Convert.ToBoolean(myRow["ActiveUser"].ToString());
					// Nullable columns are guarded so a DBNull cast does not throw. A NULL keeps
					// the value left by clear() or the earlier default.
					if(myRow["HourSallary"]!=System.DBNull.Value)
						{
							this.hourSallary=Convert.ToDouble(myRow["HourSallary"]);
						}
					if(myRow["InaccessibleCode"]!=System.DBNull.Value)
						{
							this.inaccessibleCode=(int)myRow["InaccessibleCode"];
						}
					if(myRow["InaccessibleFrom"]!=System.DBNull.Value)
						{
							this.inaccessibleFrom=(DateTime)myRow["InaccessibleFrom"];
						}
					if(myRow["InaccessibleTo"]!=System.DBNull.Value)
						{
							this.InaccessibleTo=(DateTime)myRow["InaccessibleTo"];
						}
					if(myRow["WebUserId"]!=System.DBNull.Value)
						{
							this.webUserId =(int)myRow["WebUserId"];
						}
					if(myRow["LatestSpellsPublishedFrom"]!=System.DBNull.Value)
						{
							this.latestSpellsPublishedFrom=(DateTime)myRow["LatestSpellsPublishedFrom"];
						}
					if(myRow["LatestSpellsPublishedTo"]!=System.DBNull.Value)
						{
							this.latestSpellsPublishedTo=(DateTime)myRow["LatestSpellsPublishedTo"];
						}
					if(myRow["TimePublished"]!=System.DBNull.Value)
						{
							this.timePublished=(DateTime)myRow["TimePublished"];
						}
				}
				
				// Reuses the same command object for the second procedure, keyed on the companyId
				// and userId just read. With no row found, both are 0.
				Com.CommandText="getUsersTypeOfReq";
				Com.Parameters.Clear();				
				Com.Parameters.AddWithValue("@CompanyId",this.CompanyId);
				Com.Parameters.AddWithValue("@UserId",this.userId);
				SqlDataAdapter adpType=new SqlDataAdapter(Com);
				DataSet dstTypeList=new DataSet();
				int tn=adpType.Fill(dstTypeList,"Type");
				this.categories=null;
				if(tn>0)
				{
					foreach( DataRow myRow in dstTypeList.Tables["Type"].Rows )
						{
							// Categories is not reset by clear(); it is reset just above, so only
							// this user's list is built here.
							this.categories += myRow["Description"].ToString().Trim() + ",<BR>";
						}
					// Removes only the final comma and keeps the trailing <BR>. For descriptions A
					// and B, the string "A,<BR>B,<BR>" becomes "A,<BR>B<BR>".
					int ka = this.categories.LastIndexOf(",");
					this.categories=this.categories.Remove(ka,1);
				}
			
		
			}
			catch(Exception Exp)
			{
				errorMsg=Exp.Message;
				return false;
			}
			finally
			{
				Con.Close();
			}
			return true;
		}

		/// <summary>
		/// isNew chooses between the newEmployee and updateEmployee procedures. Both receive the
		/// same field parameters, built before the branch.
		/// </summary>
		public bool saveUser(bool isNew)
		{
			try
			{
				Con.Open();
				SqlCommand Com=new SqlCommand();	
				Com.Connection=this.Con;
				Com.CommandType=CommandType.StoredProcedure;

				Com.Parameters.AddWithValue("@fistName",firstName);
				Com.Parameters.AddWithValue("@lastName",lastName);
				Com.Parameters.AddWithValue("@companyId",companyId);
				Com.Parameters.AddWithValue("@personalId",personalId);
				Com.Parameters.AddWithValue("@postalAddress",postalAddress);
				Com.Parameters.AddWithValue("@street",street);
				Com.Parameters.AddWithValue("@email",email);
				Com.Parameters.AddWithValue("@postalCode",postalCode);
				Com.Parameters.AddWithValue("@telNo",telNo);
				Com.Parameters.AddWithValue("@mobilNo",mobilNo);
				Com.Parameters.AddWithValue("@personalDesc",personalDesc);
				// Login and password are sent as empty strings here; changeLogin is the method
				// that sends the real login and password values.
				Com.Parameters.AddWithValue("@Login","");
				Com.Parameters.AddWithValue("@Pwd","");
				Com.Parameters.AddWithValue("@HourSallary",hourSallary);
				Com.Parameters.AddWithValue("@ShareEmp",shareEmployee);
				Com.Parameters.AddWithValue("@IsSyncronized",synchronized);
				Com.Parameters.AddWithValue("@ActiveUser",activeUser);
				Com.Parameters.AddWithValue("@InaccessibleCode",inaccessibleCode);
				Com.Parameters.AddWithValue("@InaccessibleFrom",inaccessibleFrom);
				Com.Parameters.AddWithValue("@InaccessibleTo",InaccessibleTo);
				Com.Parameters.AddWithValue("@LatestSpellsPublishedFrom",latestSpellsPublishedFrom);
				Com.Parameters.AddWithValue("@LatestSpellsPublishedTo",latestSpellsPublishedTo);
				Com.Parameters.AddWithValue("@TimePublished",timePublished);

				if(isNew)
				{
					Com.CommandText="newEmployee";
					Com.Parameters.Add("@UserId",SqlDbType.Int);
					Com.Parameters["@UserId"].Direction=ParameterDirection.Output;
		            //Return value från select parametern
					SqlParameter prmRet=Com.Parameters.Add("@Ret",SqlDbType.Int);
					prmRet.Direction=ParameterDirection.ReturnValue;
					Com.ExecuteNonQuery();
					int Ret=(int)prmRet.Value;
					// A return of 99 makes the method return false with a message about the
					// license limit on users. userId is then left unchanged.
					if(Ret==99)
					{
						this.errorMsg="Din licens hos ManPlan tillåter inte att du lägger upp fler användare. " +
							"Kontakta ManPlan om du vill utöka din licens.";
						return false;
					}
					// Only on success does the object take the new key from the output parameter.
					// A later saveUser(false) then updates this same row.
					this.userId=Convert.ToInt32(Com.Parameters["@UserId"].Value);
				}
				else
				{
					Com.CommandText="updateEmployee";
					// The update identifies the row by the current UserId. After clear() that is
					// 0.
					Com.Parameters.AddWithValue("@UserId",UserId);
					Com.ExecuteNonQuery();
				}
			}
			catch(Exception Exp)
			{
				errorMsg=Exp.Message;
				return false;
			}
			finally
			{
				Con.Close();
			}
			return true;
		}
		/// <summary>
		/// Sets strings to "" rather than null, and numbers and flags to zero or false. It is used
		/// before loading or deleting.
		/// </summary>
		public void clear()
		{
				this.firstName="";
				this.lastName="";
				this.userId=0;
				this.companyId=0;
				this.password="";
				this.personalId="";
				this.postalAddress="";
				this.postalCode="";
				this.street="";
				this.email="";
				this.login="";
				this.errorMsg="";
				this.telNo="";
				this.mobilNo="";
				this.personalDesc="";
				this.alias="";
				this.errorMsg="";
				this.company="";
				this.logo="";
				this.hourSallary=0.0;
				this.synchronized=false;
				this.activeUser=false;
				this.inaccessibleCode=0;
		}

		/// <summary>
		/// Clears the fields before deleting, so the object's data is gone even if the delete
		/// fails. The id to delete comes from the argument, not from userId.
		/// </summary>
		public bool deleteUser(int UserId)
		{
			try
			{
				clear();
				Con.Open();
				SqlCommand Com=new SqlCommand("delEmployee",Con);
				Com.CommandType=CommandType.StoredProcedure;
				Com.Parameters.AddWithValue("@UserId",UserId);
				Com.ExecuteNonQuery();
			}
			catch(Exception Exp)
			{
				errorMsg=Exp.Message;
				return false;
			}
			finally
			{
				Con.Close();
			}
			return true;
		}

		/// <summary>
		/// Sends the current UserId, login and password. Set these fields before calling.
		/// </summary>
		public bool changeLogin()
		{
			try
			{
				Con.Open();
				SqlCommand Com=new SqlCommand();	
				Com.Connection=this.Con;
				Com.CommandText="ChangeUserLogin";
				Com.CommandType=CommandType.StoredProcedure;
				
				Com.Parameters.AddWithValue("@UserId",UserId);
				Com.Parameters.AddWithValue("@Login",login);
				Com.Parameters.AddWithValue("@Pwd",password);

				Com.ExecuteNonQuery();
				//Return value från select parametern
				SqlParameter prmRet=Com.Parameters.Add("@Ret",SqlDbType.Int);
				prmRet.Direction=ParameterDirection.ReturnValue;
				Com.ExecuteNonQuery();
				// Success is a procedure return value of 0; any other value returns false without
				// setting errorMsg.
				int Ret=(int)prmRet.Value;
				if(Ret==0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception Exp)
			{
				errorMsg=Exp.Message;
				return false;
			}
			finally
			{
				Con.Close();
			}
		}
	}

	}
