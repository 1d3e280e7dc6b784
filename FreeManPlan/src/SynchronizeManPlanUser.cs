/*
 * Lets a user pair employees in the local ManPlanUser table with user accounts on the web side,
 * which are reached through the Messages object. Loading fills two list boxes, one from a local
 * query and one from getManPlanUsers. It keeps the local rows in the Emp table of ds, which the
 * paint handler and the add and publish buttons read. The paint handler draws a line between each
 * pair whose local row is flagged as synchronized. Each button writes the pairing to the local row
 * only after regUserSync reports success, then reruns the load handler so the lists and lines
 * match the database.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using se.alvotix.FreeManPlan.Communicator;
using System.Data.SqlClient;
using System.Configuration;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// CompanyId must be set before the form is first shown, because the load handler lists both
	/// sides by it.
	/// </summary>
	public class SynchronizeManPlanUser : System.Windows.Forms.Form
	{
		#region Data Members.
		/// <summary>
		/// Holds the local users in table Emp. The load handler fills it, and redraw and the add
		/// and publish checks read it to see who is already synchronized.
		/// </summary>
		private DataSet					ds = new DataSet();
		/// <summary>
		/// Holds the web users returned by getManPlanUsers; the load handler replaces the whole
		/// object on each call.
		/// </summary>
		private DataSet					dsUsers = new DataSet();
		private int						companyId;
		/// <summary>
		/// Handles every remote call: listing, exporting and importing users, and registering or
		/// removing a pairing.
		/// </summary>
		private se.alvotix.FreeManPlan.Communicator.Messages msg = new se.alvotix.FreeManPlan.Communicator.Messages();
		clCulture						lang = new clCulture();
		/// <summary>
		/// Receives the failure text from the export and import calls, which is shown to the user
		/// when they return false.
		/// </summary>
		string							errorMsg = "";
		/// <summary>
		/// Passed by reference to each remote call; nothing in this class reads its contents.
		/// </summary>
		private result					result = new result();

		string login = "";
		string pwd = "";
		string CustomerId = "";
		#endregion
		/// <summary>
		/// Selects the company whose users are listed and paired; every remote call passes it.
		/// </summary>
		public int CompanyId
		{
			get {return companyId;}
			set{companyId = value;}
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private ListBox lbWebUsers;
        private Label lblWebUsers;
        private ListBox lbClientUsers;
        private Label lblClientUsers;
		private Button btnPublishUser;
		private Button btnImportFromWeb;
		private Button btnCancelSync;
		private Button btnAddSync;

		public SynchronizeManPlanUser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			
		}

		/// <summary>
		/// Rebuilds both lists from scratch. The buttons call it directly with a null event
		/// argument after a change, so it must not use its arguments.
		/// </summary>
		private void SynchronizeManPlanUser_Load(object sender, System.EventArgs e)
		{
			try
			{
				StartMDI.log.writeToLog("SynchronizeManPlanUser - SynchronizeManPlanUser_Load");
				// Uses the connection string at index 1 of the configuration. The adapter opens
				// and closes this connection itself during Fill.
				SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
				SqlCommand sqlQuery = new SqlCommand("",conn);
				SqlDataAdapter da = new SqlDataAdapter(sqlQuery);

				// Clearing the rows first keeps a reload from appending a second copy of every
				// user to Emp.
				ds.Clear();
				dsUsers.Clear();
				// The ActiveUser filter is added only when the settings hide inactive users. Both
				// queries sort by first name, which sets the list order.
				if (StartMDI.settings.ShowOnlyActiveUsers)
					sqlQuery.CommandText="Select UserId , Firstname as UserName, LastName, WebUserId, IsSynchronized from ManPlanUser where CompanyId = '" + CompanyId + "' and ActiveUser = 1 order by FirstName";
				else
					sqlQuery.CommandText="Select UserId , Firstname as UserName, LastName, WebUserId, IsSynchronized from ManPlanUser where CompanyId = '" + CompanyId + "' order by FirstName";

				// Fill returns the number of rows read; the client list is rebuilt only when there
				// is at least one.
				int rows= da.Fill(ds,"Emp");
                if (rows > 0)
                {
					lbClientUsers.BeginUpdate();
					// The data source must be detached before Items.Clear, which throws while the
					// list is bound.
					lbClientUsers.DataSource = null;
					lbClientUsers.Items.Clear();
					ArrayList empList = new ArrayList();
					foreach (DataRow dr1 in ds.Tables["Emp"].Rows )
					{
						// Each entry keeps the id for ValueMember and the trimmed first and last
						// names joined by a space for display.
						empList.Add(new EmpResource(Convert.ToInt32(dr1["UserId"]), dr1["UserName"].ToString().Trim() + " " + dr1["LastName"].ToString().Trim()));
					}
					lbClientUsers.DataSource = empList;
					lbClientUsers.ValueMember = "UserId";
					lbClientUsers.DisplayMember = "UserName"; 
					lbClientUsers.EndUpdate();
					// As long as no entry has id -1, this leaves the list with no selection.
					lbClientUsers.SelectedValue = -1;
                }
				// The web list is built from the first returned table, whose rows supply UserId,
				// FirstName and LastName.
				dsUsers = msg.getManPlanUsers(companyId,ref result);
				if (dsUsers.Tables.Count>0)
				{
					lbWebUsers.BeginUpdate();
					lbWebUsers.DataSource = null;
					lbWebUsers.Items.Clear();
					ArrayList empWebList = new ArrayList();
					foreach (DataRow dr1 in dsUsers.Tables[0].Rows )
					{
						empWebList.Add(new EmpResource(Convert.ToInt32(dr1["UserId"]), dr1["FirstName"].ToString().Trim() + " " + dr1["LastName"].ToString().Trim()));
					}
					lbWebUsers.DataSource = empWebList;
					lbWebUsers.ValueMember = "UserId";
					lbWebUsers.DisplayMember = "UserName"; 
					lbWebUsers.EndUpdate();
					lbWebUsers.SelectedValue = -1;
				}
				// Forces a repaint so the pairing lines match the new lists.
				Invalidate();

			}
			catch(Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " SynchronizeManPlanUser_Load",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		private void SynchronizeManPlanUser_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			redraw(e);
		}

		/// <summary>
		/// For each synchronized local row, finds where the local user and its web user sit in the
		/// lists. It then draws a blue line from the left edge of the web list to the right edge of
		/// the local list; with the designer layout that runs from x 400 to x 237 (12 plus 225).
		/// </summary>
		private void redraw(System.Windows.Forms.PaintEventArgs e)
		{
			// Any exception, for instance when Emp has not been loaded yet, ends drawing for this
			// paint without a message.
			try
			{
                foreach (DataRow dr in ds.Tables["Emp"].Rows)
                {
                    bool isSynced = (bool)dr["IsSynchronized"];
					// A NULL web id is read as 0, the same value the cancel button writes.
					int webId = dr["WebUserId"] == System.DBNull.Value ? 0 : (int)dr["WebUserId"];
					int userId = (int)dr["UserId"];
					if(isSynced)
					{
						// Positions are found by counting entries until the id matches, so they
						// follow the sort order of the query.
						int index = 0;
						int webIndex = 0;
						foreach (EmpResource userData in lbClientUsers.Items)
						{
							if(userData.UserId == userId)
								break;
							index++;
						}
						foreach (EmpResource webData in lbWebUsers.Items)
						{
							if(webData.UserId == webId)
								break;
							webIndex++;
						}
						Rectangle webRect = lbWebUsers.GetItemRectangle(webIndex);
						Rectangle userRect = lbClientUsers.GetItemRectangle(index);
						// Item rectangles are relative to their list box, so they are shifted by
						// its location into form coordinates.
						webRect.Offset(lbWebUsers.Location);
						userRect.Offset( lbClientUsers.Location);


						int webstart = 0;
						int userstart = 0;
						// An entry scrolled above or below the visible part is pinned 2 pixels
						// inside the top or bottom edge. A visible entry is met at its middle: a
						// list at y 29 with an item at y 26 and height 13 gives 29 + 26 + 6 + 2 =
						// 63.
						if(webRect.Location.Y < lbWebUsers.Location.Y)
						{
							webstart = lbWebUsers.Location.Y + 2;
						}
						else if(webRect.Location.Y >lbWebUsers.Location.Y + lbWebUsers.Height)
						{
							webstart = lbWebUsers.Location.Y + lbWebUsers.Height - 2;
						}
						else
						{
							webstart = webRect.Location.Y + (webRect.Height/2) + 2;
						}



						// The same clamping is applied to the local list.
						if(userRect.Location.Y < lbClientUsers.Location.Y)
						{
							userstart = lbClientUsers.Location.Y + 2;
						}
						else if(userRect.Location.Y >lbClientUsers.Location.Y + lbClientUsers.Height)
						{
							userstart = lbClientUsers.Location.Y + lbClientUsers.Height - 2;
						}
						else
						{
							userstart = userRect.Location.Y + (userRect.Height/2) + 2;
						}
						Pen blue = new Pen(Brushes.Blue, 1);
						e.Graphics.DrawLine(blue, webRect.Location.X, webstart, lbClientUsers.Location.X+lbClientUsers.Width, userstart);

					}

					
					
				}
			}
			catch(Exception)
			{

				
			}
		}

		/// <summary>
		/// Pairs the selected local and web users. Both lists need a selection, and neither user
		/// may already be in a synchronized pair, which keeps each pairing one-to-one.
		/// </summary>
		private void btnAddSync_Click(object sender, System.EventArgs e)
		{
			try
			{
				StartMDI.log.writeToLog("SynchronizeManPlanUser - btnAddSync_Click");
				if (lbWebUsers.SelectedIndex == -1 || lbClientUsers.SelectedIndex == -1)
				{
					MessageBox.Show("Du måste välja både en användare på clienten och på webben som ska syncas");
					return;
				}
				foreach (DataRow dr in ds.Tables["Emp"].Rows)
				{
					// Refuses when the chosen local user already carries the synchronized flag.
					if(Convert.ToInt32(dr["UserId"]) == (int)lbClientUsers.SelectedValue)
						if((bool)dr["IsSynchronized"])
						{
							MessageBox.Show("Användaren är redan syncad med webben");
							return;
						}
					// Refuses when any synchronized local row already points at the chosen web
					// user. Rows with a NULL web id are skipped before the conversion.
					if(dr["WebUserId"] != System.DBNull.Value)
						if(Convert.ToInt32(dr["WebUserId"]) == (int)lbWebUsers.SelectedValue)
							if((bool)dr["IsSynchronized"])
							{
								MessageBox.Show("Användaren är redan syncad med webben");
								return;
							}
				}


				// The pairing is registered remotely first, with flag 1. The local row is updated
				// only when that call succeeds, so a failure leaves the database unchanged.
				bool resultat = msg.regUserSync(CompanyId,(int)lbWebUsers.SelectedValue,1,ref result);
				if(resultat)
				{
					SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
					SqlCommand sqlQuery = new SqlCommand("",conn);
					conn.Open();
					sqlQuery.CommandText = "Update ManPlanUser set WebUserId = '" + (int)lbWebUsers.SelectedValue +"', IsSynchronized = '" + 1 +"' where UserId = '" + (int)lbClientUsers.SelectedValue + "'" ;
					sqlQuery.ExecuteNonQuery();
					conn.Close();
				}
				else
				{
					MessageBox.Show("Lyckades inte registrera syncronisering av användaren");
					return;
				}

				// Reloads both lists and Emp so the new line appears.
				SynchronizeManPlanUser_Load(this, null);
			}
			catch(Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " btnAddSync_Click",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// Removes the pairing of the selected users. The connection is created outside the try so
		/// that finally can close it on every path, including the early returns.
		/// </summary>
		private void btnCancelSync_Click(object sender, System.EventArgs e)
		{

			SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			SqlCommand sqlQuery = new SqlCommand("",conn);
			try
			{
				StartMDI.log.writeToLog("SynchronizeManPlanUser - btnCancelSync_Click");
				if (lbWebUsers.SelectedIndex == -1 || lbClientUsers.SelectedIndex == -1)
				{
					MessageBox.Show("Du måste välja en användare både på clienten och på webben");
					return;
				}
				conn.Open();
				sqlQuery.CommandText = "Select WebUserId from ManPlanUser where UserId = '" + lbClientUsers.SelectedValue + "'"  ;
				// ExecuteScalar returns null when the local row is missing, and that converts to
				// 0. A NULL stored id cannot be converted and ends in the catch.
				int WUI = Convert.ToInt32(sqlQuery.ExecuteScalar());
				// Removal needs the stored web id to match the selected web user exactly; the
				// synchronized flag is not checked.
				if(WUI != (int)lbWebUsers.SelectedValue)
				{
					MessageBox.Show("Användarna är inte syncroniserade med varandra");
					return;
				}
                // Called with 0 where the add path passes 1; the local row is reset only if this
                // returns true.
                bool resultat = msg.regUserSync(CompanyId, (int)lbWebUsers.SelectedValue, 0, ref result);
                if (resultat)
                {

                    // The web id is reset to 0 rather than NULL; redraw reads both as 0.
                    sqlQuery.CommandText = "Update ManPlanUser set WebUserId = '0', IsSynchronized = '" + 0 + "' where UserId = '" + (int)lbClientUsers.SelectedValue + "'";
                    sqlQuery.ExecuteNonQuery();
                    conn.Close();
				}
				else
				{
					MessageBox.Show("Lyckades inte ta bort syncroniseringen av användaren");
					return;
				}
				SynchronizeManPlanUser_Load(this, null);
			}
			catch(Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " btnCancelSync_Click",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				// Closing an already closed connection has no effect, so this runs after the close
				// above without error.
				conn.Close();
			}

		}

		/// <summary>
		/// Selection changes, clicks and item drawing all request a repaint so the lines follow
		/// scrolling and selection.
		/// </summary>
		private void lbClientUsers_SelectedIndexChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void lbWebUsers_SelectedIndexChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void SynchronizeManPlanUser_MouseClick(object sender, MouseEventArgs e)
		{
			Invalidate();
		}

		private void lbClientUsers_DrawItem(object sender, DrawItemEventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// Creates the selected local user on the web and pairs the two. The user is loaded
		/// locally, refused if already synchronized, then sent through exportUserToWeb.
		/// </summary>
		private void btnPublishUser_Click(object sender, EventArgs e)
		{
			try
			{
				se.alvotix.FreeManPlan.ClPlanUser user = new se.alvotix.FreeManPlan.ClPlanUser();
				user.getUser(Convert.ToInt32(lbClientUsers.SelectedValue));
                foreach (DataRow dr in ds.Tables["Emp"].Rows)
                {
                    if (Convert.ToInt32(dr["UserId"]) == (int)lbClientUsers.SelectedValue)
						if((bool)dr["IsSynchronized"])
						{
							MessageBox.Show("Användaren är redan syncad med webben");
							return;
						}
				}
                bool resultat = msg.exportUserToWeb(companyId, ref user, ref errorMsg, ref result);
                if (resultat == false)
                {
					MessageBox.Show(errorMsg);
					return;
				}

				// From here user.UserId is registered and stored as the web id, so the local row
				// is found by the list selection instead.
				resultat = msg.regUserSync(companyId,user.UserId,1,ref result);
				if(resultat)
				{
					SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
					SqlCommand sqlQuery = new SqlCommand("",conn);
					conn.Open();
					sqlQuery.CommandText = "Update ManPlanUser set WebUserId = '" + user.UserId +"', IsSynchronized = '" + 1 +"' where UserId = '" + (int)lbClientUsers.SelectedValue + "'" ;
					sqlQuery.ExecuteNonQuery();
					conn.Close();
				}
				else
				{
					MessageBox.Show("Lyckades inte registrera synkronisering av användaren");
					return;
				}

				SynchronizeManPlanUser_Load(this, null);
			}
			catch(Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " btnPublishUser_Click",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Copies the selected web user into a new local row and pairs them. The web id goes in
		/// through UserId; after saveUser, user.UserId is used as the local id in the update
		/// filter.
		/// </summary>
		private void btnImportFromWeb_Click(object sender, EventArgs e)
		{
			try
			{
				se.alvotix.FreeManPlan.ClPlanUser user = new se.alvotix.FreeManPlan.ClPlanUser();
				user.UserId = Convert.ToInt32(lbWebUsers.SelectedValue);

				bool resultat = msg.importUserFromWeb(companyId,ref user,ref errorMsg,ref result);
				if (resultat == false)
				{
					MessageBox.Show(errorMsg);
					return;
				}

				// The imported user is tied to this company and marked active before the save, so
				// it is listed even when only active users are shown.
				user.CompanyId = companyId;
				user.ActiveUser = true;
				if (!user.saveUser(true)) { MessageBox.Show(user.ErrorMsg); return; }

				// The web id is read again from the list because user.UserId now serves as the
				// local id.
				resultat = msg.regUserSync(CompanyId,Convert.ToInt32(lbWebUsers.SelectedValue),1,ref result);
                if (resultat)
                {

                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                    SqlCommand sqlQuery = new SqlCommand("", conn);
                    conn.Open();
                    // Fills defaults for the new row: a fixed ChemeColor string, creation and
                    // update times, and zero weekly hours. The single @created parameter serves
                    // both time columns.
                    sqlQuery.CommandText = "Update ManPlanUser set WebUserId = '" + Convert.ToInt32(lbWebUsers.SelectedValue) + "', IsSynchronized = '1', ChemeColor='200,255,255,0',Created=@created,Updated=@created,WorkingHoursInAWeek='0' where UserId = '" + user.UserId + "'";
                    sqlQuery.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                    sqlQuery.ExecuteNonQuery();
                    conn.Close();
                }
                else
                {
					MessageBox.Show("Lyckades inte registrera syncronisering av användaren");
					return;
				}
				SynchronizeManPlanUser_Load(this, null);
			}
			catch(Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message); 
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " btnImportFromWeb_Click",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Creates a local ManPlanUser row for the given user in two steps. A placeholder row is
		/// inserted under the next free id, then updated with the user's fields. On success
		/// user.UserId holds the new id; otherwise the method shows the error and returns false.
		/// </summary>
		public bool saveEmployee(ref se.alvotix.FreeManPlan.ClPlanUser user)
		{
			string sqlQuery = "";
			int userId = 0;
			try
			{

				SqlConnection Conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
				SqlCommand sqlCommand= new SqlCommand(sqlQuery,Conn);

				sqlQuery = "Select Max(UserId) + 1 from ManPlanUser";
				sqlCommand.CommandText = sqlQuery;
				Conn.Open();
				try
				{
					object temp = sqlCommand.ExecuteScalar();
					// An empty table gives a NULL maximum, so numbering starts at 1. With a
					// highest id of 41, the new row gets 42.
					if(temp == System.DBNull.Value)
					{
						userId = 1;
					}
					else
					{
						userId = Convert.ToInt32(temp);
					}

					sqlQuery = "insert into ManPlanUser (UserId,OrgId,CompanyId,Updated,Created) values('" +  userId + "','1','"+ companyId +"',@created,@updated)";
					sqlCommand.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
					sqlCommand.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
					sqlCommand.CommandText = sqlQuery;
					sqlCommand.ExecuteNonQuery();
					// Clearing the parameters lets the update below add @updated again without a
					// duplicate name.
					sqlCommand.Parameters.Clear();
				}
				catch(Exception)
				{
					// A failed read or insert leaves userId at 0 and is passed on, so the update
					// below does not run.
					userId = 0;
					throw;
				}
				finally
				{Conn.Close();}

                sqlQuery = "Update ManPlanUser set FirstName = @firstName,LastName = @lastName,PersonalId = @personalId" +
                    ",Street = @street,PostalAddress = @postalAddress" +
                    ",PostalCode = @postalCode,TelNo = @telNo" +
                    ",MobilNo = @mobilNo,Email = @email,ChemeColor = '" +
                    "255,255,255,0" + "',PersonalDesc = @personalDesc" +
                    ",Updated = @updated ,WorkingHoursInAWeek = '" + 0 + "',IsSynchronized = '" + 1 + "' where UserId = '" + userId + "'";
                user.UserId = userId;

				// Prefixing an empty string turns a null field into an empty string, so every
				// parameter gets a value.
				sqlCommand.Parameters.AddWithValue("@firstName", "" + user.FirstName);
				sqlCommand.Parameters.AddWithValue("@lastName", "" + user.LastName);
				sqlCommand.Parameters.AddWithValue("@personalId", "" + user.PersonalId);
				sqlCommand.Parameters.AddWithValue("@street", "" + user.Street);
				sqlCommand.Parameters.AddWithValue("@postalAddress", "" + user.PostalAddress);
				sqlCommand.Parameters.AddWithValue("@postalCode", "" + user.PostalCode);
				sqlCommand.Parameters.AddWithValue("@telNo", "" + user.TelNo);
				sqlCommand.Parameters.AddWithValue("@mobilNo", "" + user.MobilNo);
				sqlCommand.Parameters.AddWithValue("@email", "" + user.Email);
				sqlCommand.Parameters.AddWithValue("@personalDesc", "" + user.PersonalDesc);
				sqlCommand.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
				sqlCommand.CommandText = sqlQuery;
				// The finally above closed the connection, so it is reopened for the update.
				Conn.Open();
				sqlCommand.ExecuteNonQuery();
				Conn.Close();
				
				return true;
			}
			catch(Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message); 
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " saveEmployee",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// Replaces the designer captions with texts from the language table, in the language set
		/// in the settings.
		/// </summary>
		private void SetTextOnForm()
		{

			StartMDI.log.writeToLog("SynchronizeManPlanUser - SetTextOnForm");
			this.Text=lang.getLngString(1292, StartMDI.settings.Language);

			lblClientUsers.Text = lang.getLngString(1293, StartMDI.settings.Language);
			lblWebUsers.Text = lang.getLngString(1294, StartMDI.settings.Language);

			btnAddSync.Text = lang.getLngString(1295, StartMDI.settings.Language);
			btnCancelSync.Text = lang.getLngString(1296, StartMDI.settings.Language);
			btnImportFromWeb.Text = lang.getLngString(1297, StartMDI.settings.Language);
			btnPublishUser.Text = lang.getLngString(1298, StartMDI.settings.Language);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer-created components are disposed only when disposing is true, that is,
			// when called through Dispose rather than from a finalizer.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizeManPlanUser));
			this.lbWebUsers = new System.Windows.Forms.ListBox();
			this.lblWebUsers = new System.Windows.Forms.Label();
			this.lbClientUsers = new System.Windows.Forms.ListBox();
			this.lblClientUsers = new System.Windows.Forms.Label();
			this.btnPublishUser = new System.Windows.Forms.Button();
			this.btnImportFromWeb = new System.Windows.Forms.Button();
			this.btnCancelSync = new System.Windows.Forms.Button();
			this.btnAddSync = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbWebUsers
			// 
			this.lbWebUsers.FormattingEnabled = true;
			this.lbWebUsers.Location = new System.Drawing.Point(400, 29);
			this.lbWebUsers.Name = "lbWebUsers";
			this.lbWebUsers.Size = new System.Drawing.Size(225, 342);
			this.lbWebUsers.TabIndex = 0;
			this.lbWebUsers.SelectedIndexChanged += new System.EventHandler(this.lbWebUsers_SelectedIndexChanged);
			// 
			// lblWebUsers
			// 
			this.lblWebUsers.AutoSize = true;
			this.lblWebUsers.Location = new System.Drawing.Point(400, 10);
			this.lblWebUsers.Name = "lblWebUsers";
			this.lblWebUsers.Size = new System.Drawing.Size(133, 13);
			this.lblWebUsers.TabIndex = 1;
			this.lblWebUsers.Text = "Användare på planweb.example";
			// 
			// lbClientUsers
			// 
			this.lbClientUsers.FormattingEnabled = true;
			this.lbClientUsers.Location = new System.Drawing.Point(12, 29);
			this.lbClientUsers.Name = "lbClientUsers";
			this.lbClientUsers.Size = new System.Drawing.Size(225, 342);
			this.lbClientUsers.TabIndex = 0;
			this.lbClientUsers.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbClientUsers_DrawItem);
			this.lbClientUsers.SelectedIndexChanged += new System.EventHandler(this.lbClientUsers_SelectedIndexChanged);
			// 
			// lblClientUsers
			// 
			this.lblClientUsers.AutoSize = true;
			this.lblClientUsers.Location = new System.Drawing.Point(12, 10);
			this.lblClientUsers.Name = "lblClientUsers";
			this.lblClientUsers.Size = new System.Drawing.Size(104, 13);
			this.lblClientUsers.TabIndex = 1;
			this.lblClientUsers.Text = "Användare i klienten";
			// 
			// btnPublishUser
			// 
			this.btnPublishUser.Location = new System.Drawing.Point(33, 388);
			this.btnPublishUser.Name = "btnPublishUser";
			this.btnPublishUser.Size = new System.Drawing.Size(204, 23);
			this.btnPublishUser.TabIndex = 2;
			this.btnPublishUser.Text = "Exportera användaren till webben ->";
			this.btnPublishUser.UseVisualStyleBackColor = true;
			this.btnPublishUser.Click += new System.EventHandler(this.btnPublishUser_Click);
			// 
			// btnImportFromWeb
			// 
			this.btnImportFromWeb.Location = new System.Drawing.Point(403, 388);
			this.btnImportFromWeb.Name = "btnImportFromWeb";
			this.btnImportFromWeb.Size = new System.Drawing.Size(204, 23);
			this.btnImportFromWeb.TabIndex = 2;
			this.btnImportFromWeb.Text = "<- Importera användare från webben";
			this.btnImportFromWeb.UseVisualStyleBackColor = true;
			this.btnImportFromWeb.Click += new System.EventHandler(this.btnImportFromWeb_Click);
			// 
			// btnCancelSync
			// 
			this.btnCancelSync.Location = new System.Drawing.Point(215, 431);
			this.btnCancelSync.Name = "btnCancelSync";
			this.btnCancelSync.Size = new System.Drawing.Size(204, 23);
			this.btnCancelSync.TabIndex = 2;
			this.btnCancelSync.Text = "Ta bort sync";
			this.btnCancelSync.UseVisualStyleBackColor = true;
			this.btnCancelSync.Click += new System.EventHandler(this.btnCancelSync_Click);
			// 
			// btnAddSync
			// 
			this.btnAddSync.Location = new System.Drawing.Point(215, 473);
			this.btnAddSync.Name = "btnAddSync";
			this.btnAddSync.Size = new System.Drawing.Size(204, 23);
			this.btnAddSync.TabIndex = 2;
			this.btnAddSync.Text = "Synca användare";
			this.btnAddSync.UseVisualStyleBackColor = true;
			this.btnAddSync.Click += new System.EventHandler(this.btnAddSync_Click);
			// 
			// SynchronizeManPlanUser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ClientSize = new System.Drawing.Size(640, 520);
			this.Controls.Add(this.btnAddSync);
			this.Controls.Add(this.btnCancelSync);
			this.Controls.Add(this.btnImportFromWeb);
			this.Controls.Add(this.btnPublishUser);
			this.Controls.Add(this.lblClientUsers);
			this.Controls.Add(this.lblWebUsers);
			this.Controls.Add(this.lbClientUsers);
			this.Controls.Add(this.lbWebUsers);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "SynchronizeManPlanUser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Synkronisera användare mellan klient och planweb.example";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.SynchronizeManPlanUser_Paint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SynchronizeManPlanUser_MouseClick);
			this.Load += new System.EventHandler(this.SynchronizeManPlanUser_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// Item type for both list boxes. Its property names must match the ValueMember and
		/// DisplayMember strings set in the load handler, which bind by name.
		/// </summary>
		public class EmpResource
		{
			private int userId;
			private string userName;

			public EmpResource(int strUserId, string strUserName)
			{
				userId   = strUserId;
				userName = strUserName;
			}
			public int UserId
			{
				get { return userId;}
			}
			public string UserName
			{
				get { return userName; }
			}
		}
	}
}
