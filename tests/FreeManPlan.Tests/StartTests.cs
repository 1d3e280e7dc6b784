/*
 * Starts the program's main window and opens its menu forms through FormDriver, checking what they
 * show, the rows they store and the log file. Tests change shared Settings or Company rows. Where
 * later tests depend on those rows, the test restores them in a finally block or at its end, and
 * because StartMDI.settings is static it is reloaded or reset together with the table. Every form
 * is wrapped in a FormDriver.Answer, so any dialog is answered and recorded, and a test can assert
 * exactly which messages appeared.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// The program's start and the forms its menu opens: the main window, Customers, About and
	/// RegNewCustomer. Companies 9300-9399.
	/// </summary>
	[Collection("Database")]
	public class StartTests
	{
		public StartTests(DatabaseFixture db) { }

		[Fact]
		public void StartUpgradesTheDatabaseLogsAndOpensTheCompanyWindow()
		{
			// An older DbVersion makes the start run the upgrade again, which the Settings row and
			// the log are checked for below.
			DatabaseFixture.Scalar("Update Settings set DbVersion = '1.0.0'");
			string logFile = Path.Combine(Application.StartupPath, "FreeManPlan.log");
			// The log's current length marks where this start's lines begin; only text added after
			// it is searched.
			long before = File.Exists(logFile) ? new FileInfo(logFile).Length : 0;
			using (var answer = new FormDriver.Answer(DialogResult.OK))
			using (StartMDI main = new StartMDI())
			{
				main.Show();
				// No dialog may appear during start, and the Company window must be among the MDI
				// children.
				Assert.Empty(answer.Shown);
				Assert.Contains(main.MdiChildren, f => f is Company);
			}
			Assert.Equal(DatabaseFixture.Version, DatabaseFixture.Scalar("Select DbVersion from Settings"));
			string added;
			// FileShare.ReadWrite lets the log be opened even while another handle still holds it
			// for writing.
			using (var reader = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
			{
				reader.BaseStream.Seek(before, SeekOrigin.Begin);
				added = reader.ReadToEnd();
			}
			Assert.Contains("Database upgraded to " + DatabaseFixture.Version, added);
			Assert.Contains("End StartMDI - StartMDI_Load", added);
		}

		[Fact]
		public void CustomersAreListedAddedChangedAndDeleted()
		{
			// The company is inserted directly so that the Customers form can find it by name.
			DatabaseFixture.Scalar("Insert into Company (CompanyId, OrgId, Company) values (9301, 1, 'Kundbolaget 9301')");
			using (var answer = new FormDriver.Answer(DialogResult.Yes))
			using (Customers form = new Customers())
			{
				form.Show();
				FormDriver.Get<ComboBox>(form, "cbCompany").Text = "Kundbolaget 9301";
				FormDriver.Raise(form, "btnNew_Click");
				FormDriver.Get<TextBox>(form, "tbCustomerNo").Text = "K9301";
				FormDriver.Get<TextBox>(form, "tbCompanyName").Text = "Anna Kund";
				FormDriver.Raise(form, "btnSave_Click");
				// The saved customer must be the only row listed for the company.
				Assert.Equal(1, FormDriver.Get<DataGridView>(form, "dataGridView1").Rows.Count);
				Assert.Equal("Anna Kund", DatabaseFixture.Scalar("Select CompanyName from Customers where CompanyId = 9301 and CustomerNo = 'K9301'"));

				FormDriver.Raise(form, "btnChange_Click");
				FormDriver.Get<TextBox>(form, "tbCompanyName").Text = "Anna Berg";
				FormDriver.Raise(form, "btnSave_Click");
				Assert.Equal("Anna Berg", DatabaseFixture.Scalar("Select CompanyName from Customers where CompanyId = 9301"));

				FormDriver.Raise(form, "btnDel_Click");
				Assert.Equal(0, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from Customers where CompanyId = 9301")));
				// Over the whole test only the delete confirmation appeared, and it was answered
				// Yes through the Answer.
				Assert.Equal(new[] { "Information: Vill du ta bort kunden?" }, answer.Shown);
			}
		}

		[Fact]
		public void ACompanyNameMatchingNoCompanyShowsTheErrorAndWritesNothing()
		{
			DatabaseFixture.Scalar("Insert into Company (CompanyId, OrgId, Company) values (9302, 1, 'Bytbolaget 9302')");
			using (var answer = new FormDriver.Answer(DialogResult.OK))
			using (Customers form = new Customers())
			{
				form.Show();
				FormDriver.Get<ComboBox>(form, "cbCompany").Text = "Bytbolaget 9302";
				// Another user renames the company while the form is open.
				DatabaseFixture.Scalar("Update Company set Company = 'Nytt namn 9302' where CompanyId = 9302");
				FormDriver.Raise(form, "btnNew_Click");
				FormDriver.Get<TextBox>(form, "tbCompanyName").Text = "Ingen Kund";
				FormDriver.Raise(form, "btnSave_Click");
				// Saving can no longer match the company by its old name. The error is caught and
				// shown once, and no customer row is written.
				Assert.Single(answer.Shown);
				Assert.StartsWith("Fel i btnSave_Click", answer.Shown[0]);
			}
			Assert.Equal(0, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from Customers where CompanyName = 'Ingen Kund'")));
		}

		[Fact]
		public void AboutShowsVersionCompanyAndLicence()
		{
			// About reads from StartMDI.settings, so the row is changed and then reloaded into it;
			// finally puts both back.
			DatabaseFixture.Scalar("Update Settings set Company = 'Ombolaget 9303', Lic = 'LIC-9303'");
			StartMDI.settings.getSettings();
			try
			{
				using (var answer = new FormDriver.Answer(DialogResult.OK))
				using (About about = new About())
				{
					about.Show();
					Assert.Empty(answer.Shown);
					Assert.Equal(DatabaseFixture.Version, FormDriver.Get<Label>(about, "tbVersion").Text);
					Assert.Equal("Ombolaget 9303", FormDriver.Get<Label>(about, "tbCompany").Text);
					Assert.Equal("LIC-9303", FormDriver.Get<Label>(about, "tbLic").Text);
					// clLic reads nothing out of a key, so the customer number stays 0.
					Assert.Equal("0", FormDriver.Get<Label>(about, "tbCustomerNo").Text);
					Assert.Equal("Om ManPlan", about.Text);
				}
			}
			finally
			{
				DatabaseFixture.Scalar("Update Settings set Company = '', Lic = ''");
				StartMDI.settings.getSettings();
			}
		}

		[Fact]
		public void RegisterFlagsEmptyFieldsAndStoresTheEmptyKeyTheServiceGives()
		{
			// A previous key is stored first, so the test can see it replaced.
			DatabaseFixture.Scalar("Update Settings set Lic = 'OLD-9304'");
			using (var answer = new FormDriver.Answer(DialogResult.OK))
			using (RegNewCustomer form = new RegNewCustomer())
			{
				form.Show();
				Assert.Empty(answer.Shown);
				// With the fields empty, the click only flags them through the error provider, the
				// last name included, and shows no dialog.
				FormDriver.Raise(form, "btnReg_Click");
				ErrorProvider errors = FormDriver.Get<ErrorProvider>(form, "errorProvider1");
				Assert.Equal("Ange ditt efternamn.", errors.GetError(FormDriver.Get<TextBox>(form, "tbLastName")));
				Assert.Empty(answer.Shown);

				FillIn(form, "Regbolaget 9304");
				FormDriver.Raise(form, "btnReg_Click");
				// The filled-in form registers with a single message and ends with DialogResult
				// OK.
				Assert.Equal(new[] { "Meddelande: Registreringen är sparad." }, answer.Shown);
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			// The stored key is the one the registration returned, which the test expects to be
			// empty.
			Assert.Equal("", DatabaseFixture.Scalar("Select Lic from Settings"));
		}

		[Fact]
		public void AKeyTypedInIsCheckedAndRefused()
		{
			DatabaseFixture.Scalar("Update Settings set Lic = 'OLD-9305'");
			using (var answer = new FormDriver.Answer(DialogResult.OK))
			using (RegNewCustomer form = new RegNewCustomer())
			{
				form.Show();
				FillIn(form, "Regbolaget 9305");
				FormDriver.Get<TextBox>(form, "tbLic").Text = "ABCD-9305";
				// A customer number that is no number ends in the error message; nothing is stored.
				FormDriver.Get<TextBox>(form, "tbCustomerNo").Text = "93x5";
				FormDriver.Raise(form, "btnReg_Click");
				Assert.Single(answer.Shown);
				Assert.StartsWith("Fel i btnReg_Click", answer.Shown[0]);
				// The failed attempt left the old key in place.
				Assert.Equal("OLD-9305", DatabaseFixture.Scalar("Select Lic from Settings"));

				// With a numeric customer number the same form registers, and its message is the
				// last one recorded.
				FormDriver.Get<TextBox>(form, "tbCustomerNo").Text = "9305";
				FormDriver.Raise(form, "btnReg_Click");
				Assert.Equal("Meddelande: Registreringen är sparad.", answer.Shown.Last());
			}
			Assert.Equal("", DatabaseFixture.Scalar("Select Lic from Settings"));
		}

		/// <summary>
		/// Fills every field the registration requires and accepts the agreement; only the company
		/// name varies between tests.
		/// </summary>
		static void FillIn(RegNewCustomer form, string company)
		{
			FormDriver.Get<TextBox>(form, "tbFirstName").Text = "Anna";
			FormDriver.Get<TextBox>(form, "tbLastName").Text = "Berg";
			FormDriver.Get<TextBox>(form, "tbCompany").Text = company;
			FormDriver.Get<TextBox>(form, "tbEmail").Text = "anna@example.com";
			FormDriver.Get<CheckBox>(form, "chkAgreement").Checked = true;
		}

		[Fact]
		public void TheLanguageChosenWhenRegisteringIsSaved()
		{
			using (var answer = new FormDriver.Answer(DialogResult.OK))
			using (RegNewCustomer form = new RegNewCustomer())
			{
				try
				{
					form.Show();
					// English is chosen before the fields are filled in, so the registration saves
					// Language 3000.
					FormDriver.Get<RadioButton>(form, "rbEng").Checked = true;
					FillIn(form, "Regbolaget 9306");
					FormDriver.Raise(form, "btnReg_Click");
					Assert.Equal(DialogResult.OK, form.DialogResult);
					Assert.Equal(3000, Convert.ToInt32(DatabaseFixture.Scalar("Select Language from Settings")));
				}
				finally
				{
					// Language is reset in both the table and the static settings, because later
					// tests read Swedish texts.
					DatabaseFixture.Scalar("Update Settings set Language = 0");
					StartMDI.settings.Language = 0;
				}
			}
		}

		[Fact]
		public void SwitchingLanguageChangesTheTexts()
		{
			using (var answer = new FormDriver.Answer(DialogResult.OK))
			using (RegNewCustomer form = new RegNewCustomer())
			{
				form.Show();
				Label firstName = FormDriver.Get<Label>(form, "lblFirstName");
				RichTextBox agreement = FormDriver.Get<RichTextBox>(form, "tbAgreement");
				Assert.Equal("Förnamn", firstName.Text);
				Assert.Contains("Licensavtal", agreement.Text);

				// Checking the radio button changes the static setting at once and retranslates
				// the open form's labels, caption and agreement text.
				FormDriver.Get<RadioButton>(form, "rbEng").Checked = true;
				Assert.Equal(3000, StartMDI.settings.Language);
				Assert.Equal("First name", firstName.Text);
				Assert.Equal("Register your copy", form.Text);
				Assert.Contains("Licence agreement", agreement.Text);

				// Switching back to Swedish returns Language to 0, the labels follow, and no
				// dialog appeared at any point.
				FormDriver.Get<RadioButton>(form, "rbSwe").Checked = true;
				Assert.Equal(0, StartMDI.settings.Language);
				Assert.Equal("Förnamn", firstName.Text);
				Assert.Empty(answer.Shown);
			}
		}
	}
}
