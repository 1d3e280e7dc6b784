/*
 * Shows a form where the user picks a company, a date range and a grouping, then fills a Crystal
 * report with the spells worked in that period. Load fills the company list, and the button
 * handler passes the chosen company, dates and grouping to getAllSpells. getAllSpells reads plain
 * spells, repeatable spells and event requirements into clSpell objects, then copies each one into
 * one row of the table built by MakeNamesTable. Load and both queries in getAllSpells share the
 * one SqlConnection field, and SqlDataAdapter.Fill opens and closes it for each call.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Summary description for ReportViewer.
	/// </summary>
	public class ReportViewer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Takes the connection string at position 1 of the configured collection, so reordering
		/// the config entries changes which database is used.
		/// </summary>
		private SqlConnection SqlCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
		/// <summary>
		/// Looks up the form's texts by numeric key in SetTextOnForm.
		/// </summary>
		private clCulture lang = new clCulture();
		private System.ComponentModel.IContainer components;
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
		private System.Windows.Forms.Button btnGetReport;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
		private System.Windows.Forms.DateTimePicker dateTimePickerTo;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.ListView lvCompanies;
		private System.Windows.Forms.ColumnHeader lvColumn;
		private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.RadioButton rbGroupOnEmp;
		private System.Windows.Forms.RadioButton rbGroupOnRes;

		/// <summary>
		/// Holds one company's contact and payment details, plus the colour used in the schedule.
		/// The Description and Category attributes are metadata that designers such as a
		/// PropertyGrid read.
		/// </summary>
		public class publicCompany
		{
			private string companyName;
			private string postalCode; 
			private string postalStreet;
			private string street;

			private string pg;
			private string bg;

			private string telNo;
			private string mobilNo;
			private string fax;
			private string orgNo;
			private Color color;

			[Description("Företagets namn")]
			public string Företagsnamn
			{
				get { return companyName;}
				set { companyName = value;}
			}

			[CategoryAttribute("Företagsuppgifter")]
			public string Postnummer
			{
				get { return postalCode;}
				set { postalCode = value;}
			}

			public string Postadress
			{
				get { return postalStreet;}
				set { postalStreet = value;}
			}

			public string Gatuadress
			{
				get { return street;}
				set { street = value;}
			}

			public string Plusgiro
			{
				get { return pg;}
				set { pg = value;}
			}

			public string Bankgiro
			{
				get { return bg;}
				set { bg = value;}
			}

			public string Telefonnummer
			{
				get { return telNo;}
				set { telNo = value;}
			}

			public string Mobiltelefonnummer
			{
				get { return mobilNo;}
				set { mobilNo = value;}
			}

			public string Faxnummer
			{
				get { return fax;}
				set { fax = value;}
			}

			public string Organisationsnummer
			{
				get { return orgNo;}
				set { orgNo = value;}
			}

			[Description("Färgen som används i chemat")]
			public Color Chemafärg
			{
				get { return color;}
				set { color = value;}
			}
		}

		/// <summary>
		/// InitializeComponent must run before SetTextOnForm, because it creates the labels and
		/// button whose texts are then replaced.
		/// </summary>
		public ReportViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetTextOnForm();
			Cursor.Current = Cursors.Default;
		}
		private void button1_Click(object sender, System.EventArgs e)
		{	
			Reports.SpellsForPeriod myReport = new se.alvotix.FreeManPlan.Reports.SpellsForPeriod();
			DataSet myDataSet = new DataSet();
			// rbGroupOnEmp starts checked in the designer, so the value only changes when the
			// resource button is chosen.
			int GroupBy = 0;
			if (rbGroupOnRes.Checked) GroupBy = 1;
			
			// Expects one selected company; MultiSelect is off and Load selects the first item,
			// but the user can clear the selection, and then there is nothing to report.
			if (lvCompanies.SelectedItems.Count == 0) return;
			// Tag holds CompanyId as a string, so it is parsed here. GroupBy 0 groups by employee
			// and 1 by resource.
			myDataSet = getAllSpells(dateTimePickerFrom.Value, dateTimePickerTo.Value,Convert.ToInt32(lvCompanies.SelectedItems [0].Tag),GroupBy);
			// The report receives the whole DataSet: the raw Res and EventSpells tables plus the
			// flattened getSpellsForPeriodList table.
			myReport.SetDataSource(myDataSet);
			crystalReportViewer1.ReportSource = myReport;
		}
		/// <summary>
		/// Builds the report data for one company and period. It runs the spell query, adds
		/// repeatable spells, runs the event query, and flattens all collected clSpell objects into
		/// a new table added to the same DataSet. GroupBy decides which spells are kept and which
		/// name becomes SpellName.
		/// </summary>
		private DataSet getAllSpells(DateTime from, DateTime to, int comId, int GroupBy)
		{
			ArrayList Spells = new System.Collections.ArrayList();
			string sqlSelect = "";
			SqlCommand command = new SqlCommand("",SqlCon);
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myCommand = new SqlDataAdapter(command);
			int records = 0;
			publicCompany comRow = new ReportViewer.publicCompany();
 
			ucCompany aCompany = new ucCompany();
			// Loads the company's details by id into aCompany, which are then copied onto comRow.
			aCompany.getCompany(comId);
			comRow.Företagsnamn = aCompany.CompanyName;
			comRow.Bankgiro = aCompany.Bg;
			comRow.Plusgiro = aCompany.Pg;
			comRow.Faxnummer = aCompany.Fax;
			comRow.Gatuadress = aCompany.Street;
			comRow.Postnummer = aCompany.PostalCode;
			comRow.Postadress  = aCompany.PostalStreet;
			comRow.Telefonnummer = aCompany.TelNo;
			comRow.Mobiltelefonnummer = aCompany.MobilNo;
			comRow.Chemafärg = aCompany.color;
		
			clSpell aSpell;
			string myColor;
			string[] myColArr;

			clRepSpell aRepSpell = new clRepSpell();
			
			// A spell qualifies if it starts between @periodStart and @periodEnd, or if it ends on
			// or after the start of the last day and starts by @periodEnd. The left joins keep
			// spells with no customer or resource. The final condition keeps resource-only spells
			// (EmpId 0) and spells whose employee exists in the same company.
			sqlSelect = "SELECT Spells.FromTime, Spells.ToTime, Spells.SpellId, Spells.ComId, Spells.ResId, Spells.EmpId, Spells.Comment, Spells.Break1FromTime, " +
						 " Spells.Created,Spells.Updated, Spells.Break2FromTime, Spells.Break3FromTime, Spells.Break4FromTime, Spells.Break1ToTime, " +
						 " Spells.Break2ToTime, Spells.Break3ToTime, Spells.Break4ToTime, ManPlanUser.FirstName, ManPlanUser.ChemeColor, Resourses.ResName, " +
						 " Resourses.ChemeColor AS ResColor, Spells.CustId, Customers.CompanyName " +
						 " FROM Spells LEFT OUTER JOIN " +
						 " ManPlanUser ON ManPlanUser.CompanyId = Spells.ComId AND ManPlanUser.UserId = Spells.EmpId LEFT OUTER JOIN " +
						 " Customers ON Spells.CustId = Customers.CustId LEFT OUTER JOIN " +
						 " Resourses ON Spells.ResId = Resourses.ResId " +
						 " where ((fromtime >= @periodStart and fromtime <= @periodEnd)" +
						 " or " +
						 " (ToTime >= @toStart and FromTime <= @periodEnd)) and ComId = @comId and (Spells.EmpId = 0 or ManPlanUser.UserId is not null) order by Spells.FromTime";

			command.Parameters.AddWithValue("@periodStart", from.Date);
			// Any time on the chosen last day D becomes D 23:59:00, so a spell starting at
			// 23:59:30 on D is outside the first condition.
			command.Parameters.AddWithValue("@periodEnd", to.Date.AddHours(23).AddMinutes(59));
			command.Parameters.AddWithValue("@toStart", to.Date);
			command.Parameters.AddWithValue("@comId", comId);
			command.CommandText = sqlSelect;
			myDataSet.Clear();
			// Fill returns the number of rows added to the new table "Res". The command's
			// parameters stay on it and are reused by the second query.
			records = myCommand.Fill(myDataSet, "Res");
			WeeklyCalendar myCal = new WeeklyCalendar();
			Spells.Clear();

			if ( records > 0 )
			{
				foreach  (DataRow myrow in myDataSet.Tables["Res"].Rows)
				{
					aSpell = new clSpell();
	
					// These direct casts require non-null columns; a DBNull value throws
					// InvalidCastException.
					aSpell.FromTime = (DateTime) myrow["FromTime"];
					aSpell.ToTime = (DateTime) myrow["ToTime"];
					aSpell.ComId = (int) myrow["ComId"];
					aSpell.ResId = (int) myrow["ResId"];
					aSpell.EmpId = (int) myrow["EmpId"];
					aSpell.CustId = (int) myrow["CustId"];
					aSpell.Status = SpellStatus.Unchanged;					//Bekräftat = 1
					aSpell.Comment = myrow["Comment"].ToString();
					aSpell.Customer = myrow["CompanyName"].ToString();
					aSpell.Break1FromTime = myrow["Break1FromTime"].ToString();
					aSpell.Break2FromTime = myrow["Break2FromTime"].ToString();
					aSpell.Break3FromTime = myrow["Break3FromTime"].ToString();
					aSpell.Break4FromTime = myrow["Break4FromTime"].ToString();
					aSpell.Break1ToTime = myrow["Break1ToTime"].ToString();
					aSpell.Break2ToTime = myrow["Break2ToTime"].ToString();
					aSpell.Break3ToTime = myrow["Break3ToTime"].ToString();
					aSpell.Break4ToTime = myrow["Break4ToTime"].ToString();
					aSpell.Created = (DateTime) myrow["Created"];
					aSpell.Updated = (DateTime) myrow["Updated"];

					// A spell with both resource and employee is Bound, and GroupBy swaps the
					// names so that SpellName is always the grouping key. A resource-only spell is
					// named only when grouping by resource, and an employee-only spell only when
					// grouping by employee. Any other case leaves MpType at its clSpell default,
					// and the check below decides whether the spell is kept.
					if (aSpell.ResId > 0 && aSpell.EmpId > 0)
					{
						aSpell.MpType = ManPlanType.Bound;
						if (GroupBy == 0)
						{
							aSpell.ResourseName = myrow["ResName"].ToString().Trim();  
							aSpell.SpellName = myrow["FirstName"].ToString().Trim();  
						}
						else
						{
							aSpell.ResourseName = myrow["FirstName"].ToString().Trim();  
							aSpell.SpellName = myrow["ResName"].ToString().Trim();  
						}
					}
					else if(aSpell.ResId > 0 && aSpell.EmpId == 0  && GroupBy == 1)
					{
						aSpell.MpType = ManPlanType.Resource;
						aSpell.SpellName = myrow["ResName"].ToString().Trim();  
					}
					else if(aSpell.ResId == 0 && aSpell.EmpId > 0 && GroupBy == 0)
					{
						aSpell.MpType = ManPlanType.ManPlanUser;
						aSpell.SpellName = myrow["FirstName"].ToString().Trim();  
					}
				
					// The employee colour is used first, then the resource colour. The lookup of
					// "resColor" finds the "ResColor" alias because DataRow column lookup falls
					// back to a case-insensitive match.
					myColor = myrow["ChemeColor"].ToString();
					if (myColor == "")
					{
						myColor = myrow["resColor"].ToString();
					}
				
					// The colour is stored as four comma-separated integers in alpha, red, green,
					// blue order; "255,0,128,255" gives an opaque colour. An empty string splits
					// into one element, so indexing [1] throws IndexOutOfRangeException. A
					// non-numeric part throws FormatException.
					myColArr = myColor.Split(',');
					aSpell.BgColor = Color.FromArgb(Convert.ToInt32(myColArr[0]),Convert.ToInt32(myColArr[1]),Convert.ToInt32(myColArr[2]),Convert.ToInt32(myColArr[3]));

					aSpell.Id =  (int)myrow["SpellId"];
					// && binds tighter than ||, so this reads as (GroupBy 0 and Bound or
					// ManPlanUser) or (GroupBy 1 and Bound or Resource).
					if (GroupBy == 0 && (aSpell.MpType == ManPlanType.Bound || aSpell.MpType == ManPlanType.ManPlanUser ) ||
						GroupBy == 1 && (aSpell.MpType == ManPlanType.Bound || aSpell.MpType == ManPlanType.Resource ) )
					{
						Spells.Add(aSpell);	
					}
				}
			}

			// Repeatable spells are added as clRepSpell produced them, without the GroupBy filter.
			if (aRepSpell.isRuleForCompany(comId))	
			{
				aRepSpell.getRepeatableSpellsForCompany(comId,from,to);
				foreach (object o in aRepSpell.Spells)
				{
					clSpell aSpell1 = (clSpell) o;
					Spells.Add(aSpell1);
				}
			}

			
			// Reads the users assigned to event requirements. The inner joins require a user, a
			// requirement and an event, and the right outer join to Customers keeps events that
			// have no customer. It uses the same period condition and parameters as the first
			// query.
			sqlSelect =  "SELECT Requirement.FromTime, Requirement.ToTime, Event.CompanyId, UserToRequirement.UserId, UserToRequirement.EventId, Customers.CompanyName, " +  
						"Event.CustomerId AS CustId, Event.Description, Event.Created, Event.Updated, ManPlanUser.FirstName, ManPlanUser.LastName, " +  
						"ManPlanUser.ChemeColor " + 
						"FROM         Customers RIGHT OUTER JOIN " + 
						"Event INNER JOIN " + 
						"ManPlanUser AS ManPlanUser INNER JOIN " + 
						"UserToRequirement ON ManPlanUser.UserId = UserToRequirement.UserId INNER JOIN " + 
						"Requirement ON UserToRequirement.ReqId = Requirement.ReqId ON Event.EventId = Requirement.EventId ON  " + 
						"Customers.CustId = Event.CustomerId " +
						" where ((Requirement.fromtime >= @periodStart and Requirement.fromtime <= @periodEnd)" +
						" or " +
						" (Requirement.ToTime >= @toStart and Requirement.FromTime <= @periodEnd)) and Event.CompanyId = @comId";

			command.CommandText = sqlSelect;
			// Adds the rows as a second table, "EventSpells", in the same DataSet.
			records = myCommand.Fill(myDataSet, "EventSpells");
			

			if ( records > 0 )
			{
				foreach  (DataRow myrow in myDataSet.Tables["EventSpells"].Rows)
				{
					clSpell eventSpell = new clSpell();
	
					eventSpell.FromTime = (DateTime) myrow["FromTime"];
					eventSpell.ToTime = (DateTime) myrow["ToTime"];
					eventSpell.ComId = (int) myrow["CompanyId"];
					// For event spells, ResId and Id both carry the EventId. Every event spell is
					// typed ManPlanUser and added whatever GroupBy is.
					eventSpell.ResId = (int) myrow["EventId"];
					eventSpell.EmpId = (int) myrow["UserId"];
					eventSpell.CustId = (int) myrow["CustId"];
					eventSpell.Status = SpellStatus.Unchanged;					//Bekräftat = 1
					eventSpell.Comment = myrow["Description"].ToString();
					eventSpell.Customer = myrow["CompanyName"].ToString();
					eventSpell.Created = (DateTime) myrow["Created"];
					eventSpell.Updated = (DateTime) myrow["Updated"];
					eventSpell.SpellType = SpellType.Event;
					eventSpell.MpType = ManPlanType.ManPlanUser;

					// The name is the first and last name joined by a space. Null parts become
					// empty strings, so a missing last name leaves a trailing space.
					eventSpell.SpellName = myrow["FirstName"].ToString().Trim() + " " + myrow["LastName"].ToString().Trim();
					
					myColor = myrow["ChemeColor"].ToString();
					// Unlike plain spells, there is no fallback colour here, so an empty
					// ChemeColor throws at the [1] index.
					myColArr = myColor.Split(',');
					eventSpell.BgColor = Color.FromArgb(Convert.ToInt32(myColArr[0]),Convert.ToInt32(myColArr[1]),Convert.ToInt32(myColArr[2]),Convert.ToInt32(myColArr[3]));
					eventSpell.Id =  (int)myrow["EventId"];
				
					Spells.Add(eventSpell);	
				}
			}

			DataTable companyPrint;
			DataRow rowPrint;

			// Each spell becomes one row. Values are set by column index, so the order must match
			// MakeNamesTable. Columns 2, 3, 4 and 8 are always empty strings.
			companyPrint = MakeNamesTable();
			foreach (clSpell mySpell in Spells)
			{
				rowPrint = companyPrint.NewRow();
				rowPrint[0] = mySpell.ComId;
				rowPrint[1] = mySpell.SpellName;
				rowPrint[2] = ("");
				rowPrint[3] = ("");
				rowPrint[4] = ("");
				rowPrint[5] = mySpell.FromTime;
				rowPrint[6] = mySpell.ToTime;
				rowPrint[7] = mySpell.ResourseName;
				rowPrint[8] = ("");
				companyPrint.Rows.Add(rowPrint);
			}
			myDataSet.Tables.Add(companyPrint);
			return myDataSet;
		}
		
		/// <summary>
		/// Builds the empty nine-column table; getAllSpells fills it by position, so adding or
		/// reordering columns shifts every value.
		/// </summary>
		private DataTable MakeNamesTable()
		{
			DataTable myTable = new DataTable("getSpellsForPeriodList");

			DataColumn myColumn;

			myColumn = new DataColumn();
			myColumn.DataType = System.Type.GetType("System.Int32");
			myColumn.ColumnName = "Company";
			myTable.Columns.Add ( myColumn );

			myColumn = new DataColumn();
			myColumn.DataType = System.Type.GetType("System.String");
			myColumn.ColumnName = "Employee";
			myTable.Columns.Add ( myColumn );

			myColumn = new DataColumn();
			myColumn.DataType = System.Type.GetType("System.String");
			myColumn.ColumnName = "PersonalId";
			myTable.Columns.Add ( myColumn );

			myColumn = new DataColumn();
			myColumn.DataType = System.Type.GetType("System.String");
			myColumn.ColumnName = "TelNo";
			myTable.Columns.Add ( myColumn );

			myColumn = new DataColumn();
			myColumn.DataType = System.Type.GetType("System.String");
			myColumn.ColumnName = "MobilNo";
			myTable.Columns.Add ( myColumn );

			myColumn = new DataColumn();
			myColumn.DataType = System.Type.GetType("System.DateTime");
			myColumn.ColumnName = "FromTime";
			myTable.Columns.Add ( myColumn );

			myColumn = new DataColumn();
			myColumn.DataType = System.Type.GetType("System.DateTime");
			myColumn.ColumnName = "ToTime";
			myTable.Columns.Add ( myColumn );

			myColumn = new DataColumn();
			myColumn.DataType = System.Type.GetType("System.String");
			myColumn.ColumnName = "ResName";
			myTable.Columns.Add ( myColumn );

			myColumn = new DataColumn();
			myColumn.DataType = System.Type.GetType("System.String");
			myColumn.ColumnName = "CompanyName";
			myTable.Columns.Add ( myColumn );

			return myTable;
		}

		private void ReportViewer_Load(object sender, System.EventArgs e)
		{
			// Subtracting the day-of-month from the To date gives the last day of the previous
			// month. A To date on the 15th yields the last day of the month before, keeping the
			// time of day, which getAllSpells discards with .Date.
			dateTimePickerFrom.Value =  dateTimePickerTo.Value.AddDays(((double)dateTimePickerTo.Value.Day) * -1);
            
			// Lists only companies whose OrgId is '1'.
			SqlCommand command = new SqlCommand("select CompanyId, Company from Company where OrgId = '1'", SqlCon);
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myCommand = new SqlDataAdapter(command);
			int records = 0;

			records = myCommand.Fill(myDataSet);

 			// ListView.Clear removes the columns as well as the items; with View set to List the
 			// items still show.
 			lvCompanies.Clear();
			if ( records > 0 )
			{
				foreach  (DataRow myrow in myDataSet.Tables[0].Rows)
				{
					ListViewItem item = new ListViewItem();
					item.Text =  myrow["Company"].ToString().Trim();
					// CompanyId is stored as a string and parsed back with Convert.ToInt32 in the
					// button handler.
					item.Tag = myrow["CompanyId"].ToString(); 
					lvCompanies.Items.Add (item);
				}
				// Selecting the first company lets the report run without a choice. This only
				// happens when the query returned rows.
				lvCompanies.Items [0].Selected = true;
			}


		}
		/// <summary>
		/// Replaces the designer texts with strings for the language in StartMDI.settings.
		/// lblCompany and the two radio buttons keep their designer texts.
		/// </summary>
		private void SetTextOnForm()
		{
			this.Text = lang.getLngString(1010,StartMDI.settings.Language);
			lblHeader.Text = lang.getLngString(1098,StartMDI.settings.Language);
			lblFrom.Text = lang.getLngString(1006,StartMDI.settings.Language);
			lblTo.Text = lang.getLngString(1007,StartMDI.settings.Language);
			btnGetReport.Text = lang.getLngString(1081,StartMDI.settings.Language);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is true, the designer container is released, and it owns imageList1.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportViewer));
			this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.btnGetReport = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lblHeader = new System.Windows.Forms.Label();
			this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
			this.lblFrom = new System.Windows.Forms.Label();
			this.lblTo = new System.Windows.Forms.Label();
			this.lvCompanies = new System.Windows.Forms.ListView();
			this.lvColumn = new System.Windows.Forms.ColumnHeader();
			this.lblCompany = new System.Windows.Forms.Label();
			this.rbGroupOnEmp = new System.Windows.Forms.RadioButton();
			this.rbGroupOnRes = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// crystalReportViewer1
			// 
			this.crystalReportViewer1.ActiveViewIndex = -1;
			this.crystalReportViewer1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top));
			this.crystalReportViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.crystalReportViewer1.Location = new System.Drawing.Point(1, 131);
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			this.crystalReportViewer1.SelectionFormula = "";
			this.crystalReportViewer1.Size = new System.Drawing.Size(1009, 558);
			this.crystalReportViewer1.TabIndex = 0;
			this.crystalReportViewer1.ViewTimeSelectionFormula = "";
			// 
			// btnGetReport
			// 
			this.btnGetReport.ImageIndex = 0;
			this.btnGetReport.ImageList = this.imageList1;
			this.btnGetReport.Location = new System.Drawing.Point(227, 90);
			this.btnGetReport.Name = "btnGetReport";
			this.btnGetReport.Size = new System.Drawing.Size(107, 27);
			this.btnGetReport.TabIndex = 1;
			this.btnGetReport.Text = "Visa rapport";
			this.btnGetReport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnGetReport.UseVisualStyleBackColor = true;
			this.btnGetReport.Click += new System.EventHandler(this.button1_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "report.ico");
			// 
			// lblHeader
			// 
			this.lblHeader.AutoSize = true;
			this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeader.Location = new System.Drawing.Point(12, 9);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(200, 20);
			this.lblHeader.TabIndex = 3;
			this.lblHeader.Text = "Personalens arbetstider";
			// 
			// dateTimePickerFrom
			// 
			this.dateTimePickerFrom.Location = new System.Drawing.Point(224, 51);
			this.dateTimePickerFrom.Name = "dateTimePickerFrom";
			this.dateTimePickerFrom.Size = new System.Drawing.Size(143, 20);
			this.dateTimePickerFrom.TabIndex = 5;
			// 
			// dateTimePickerTo
			// 
			this.dateTimePickerTo.Location = new System.Drawing.Point(373, 50);
			this.dateTimePickerTo.Name = "dateTimePickerTo";
			this.dateTimePickerTo.Size = new System.Drawing.Size(143, 20);
			this.dateTimePickerTo.TabIndex = 5;
			// 
			// lblFrom
			// 
			this.lblFrom.AutoSize = true;
			this.lblFrom.Location = new System.Drawing.Point(224, 36);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(36, 13);
			this.lblFrom.TabIndex = 6;
			this.lblFrom.Text = "Fr.o.m";
			// 
			// lblTo
			// 
			this.lblTo.AutoSize = true;
			this.lblTo.Location = new System.Drawing.Point(370, 36);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(34, 13);
			this.lblTo.TabIndex = 7;
			this.lblTo.Text = "T.o.m";
			// 
			// lvCompanies
			// 
			this.lvCompanies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.lvColumn});
			this.lvCompanies.FullRowSelect = true;
			this.lvCompanies.HideSelection = false;
			this.lvCompanies.Location = new System.Drawing.Point(12, 51);
			this.lvCompanies.MultiSelect = false;
			this.lvCompanies.Name = "lvCompanies";
			this.lvCompanies.ShowGroups = false;
			this.lvCompanies.Size = new System.Drawing.Size(206, 62);
			this.lvCompanies.TabIndex = 8;
			this.lvCompanies.UseCompatibleStateImageBehavior = false;
			this.lvCompanies.View = System.Windows.Forms.View.List;
			// 
			// lblCompany
			// 
			this.lblCompany.AutoSize = true;
			this.lblCompany.Location = new System.Drawing.Point(12, 35);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(60, 13);
			this.lblCompany.TabIndex = 9;
			this.lblCompany.Text = "Välj företag";
			// 
			// rbGroupOnEmp
			// 
			this.rbGroupOnEmp.AutoSize = true;
			this.rbGroupOnEmp.Checked = true;
			this.rbGroupOnEmp.Location = new System.Drawing.Point(373, 90);
			this.rbGroupOnEmp.Name = "rbGroupOnEmp";
			this.rbGroupOnEmp.Size = new System.Drawing.Size(140, 17);
			this.rbGroupOnEmp.TabIndex = 10;
			this.rbGroupOnEmp.TabStop = true;
			this.rbGroupOnEmp.Text = "Gruppera på Personalen";
			this.rbGroupOnEmp.UseVisualStyleBackColor = true;
			// 
			// rbGroupOnRes
			// 
			this.rbGroupOnRes.AutoSize = true;
			this.rbGroupOnRes.Location = new System.Drawing.Point(373, 108);
			this.rbGroupOnRes.Name = "rbGroupOnRes";
			this.rbGroupOnRes.Size = new System.Drawing.Size(124, 17);
			this.rbGroupOnRes.TabIndex = 10;
			this.rbGroupOnRes.Text = "Gruppera på resurser";
			this.rbGroupOnRes.UseVisualStyleBackColor = true;
			// 
			// ReportViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ClientSize = new System.Drawing.Size(1015, 691);
			this.Controls.Add(this.rbGroupOnRes);
			this.Controls.Add(this.rbGroupOnEmp);
			this.Controls.Add(this.lvCompanies);
			this.Controls.Add(this.dateTimePickerTo);
			this.Controls.Add(this.dateTimePickerFrom);
			this.Controls.Add(this.lblCompany);
			this.Controls.Add(this.lblTo);
			this.Controls.Add(this.lblFrom);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.btnGetReport);
			this.Controls.Add(this.crystalReportViewer1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ReportViewer";
			this.Text = "ReportViewer";
			this.Load += new System.EventHandler(this.ReportViewer_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
