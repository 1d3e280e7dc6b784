/*
 * Handles dropping a shift template onto the single-day calendar of the Company form. The drop
 * point is converted to client coordinates and tested against each shown shift. A hit of the
 * opposite kind can relink that shift to the selected employee or resource through an UPDATE.
 * Otherwise the template named in cbSpells is read from the Period table. A start time is then
 * derived from the drop height, optionally snapped to quarter hours, and an end time from the
 * Floating or Exact setting, before a row is inserted into Spells for the selected node. The
 * handler reads activeNodeInfo, picDate and the calendar's Spell list, and calls showNodeInfo once
 * the database work is done.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan
{
	public partial class Company : Form
	{
		/// <summary>
		/// Handles a shift template dropped on the day calendar. Dropping on a saved shift of the
		/// opposite kind (resource shift for a selected employee, or the reverse) only links the
		/// two after a yes. Any other drop inserts a new Spells row built from the template chosen
		/// in cbSpells.
		/// </summary>
		private void dailyCalendar1_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				StartMDI.log.writeToLog("Begin Company - dailyCalendar1_DragDrop");
				// With no template in the list there is nothing to insert, so the handler ends
				// before an id is fetched or the database is touched.
				if (cbSpells.Items.Count == 0)
				{
					return;
				}
				// The next id is fetched on every path past the empty-list check, including drops
				// that end up linking an existing shift instead of inserting.
				int nextSpellId = clSpell.getNextSpellId();
				DateTime dateFrom = default(DateTime);
				DateTime dateTo = default(DateTime);
				// getDatesInDay fills dateFrom and dateTo by reference for the picked date;
				// dateFrom is the date the new shift is built on.
				this.cal.getDatesInDay(this.picDate.Value, ref dateFrom, ref dateTo);
				int dayWidth = dailyCalendar1.Width / 2;
				int headerHeight = 40;
				// The area below the 40-pixel header is spread over the 1440 minutes of a day, so
				// a calendar 760 pixels high gives (760 - 40) / 1440 = 0.5 pixels per minute.
				float pixelsPerMinute = (float)(dailyCalendar1.Height - headerHeight) / 1440f;
				Point pt = new Point(e.X, e.Y);
				Point point = new Point();
				// DragEventArgs carries screen coordinates; converting them makes them comparable
				// with the shift rectangles and the header offset.
				point = dailyCalendar1.PointToClient(pt);
				foreach (clSpell spell in dailyCalendar1.Spell)
				{
					// Shifts marked Deleted are skipped.
					if (spell.Status != SpellStatus.Deleted)
					{
						RectangleF r = new RectangleF(spell.Pos, spell.Size);
						if (r.Contains(point))
						{
							// With an employee selected, a drop on a resource shift offers to set
							// that shift's EmpId. If the answer is no, the loop goes on and,
							// without another accepted hit, a new shift is inserted below.
							if (spell.MpType == ManPlanType.Resource && this.activeNodeInfo.nodeType == ManPlanType.ManPlanUser)
							{
								DialogResult dialogResult = MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + spell.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo);
								if (dialogResult == DialogResult.Yes)
								{
									SqlConnection connection = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
									SqlCommand sqlCommand = new SqlCommand("", connection);
									sqlCommand.CommandText = "Update spells set EmpId = @empId where SpellId = @spellId";
									sqlCommand.Parameters.AddWithValue("@empId", (object)activeNodeInfo.userId ?? "");
									sqlCommand.Parameters.AddWithValue("@spellId", (object)spell.Id ?? "");
									connection.Open();
									sqlCommand.ExecuteNonQuery();
									connection.Close();
									// activeNodeInfo is reloaded from the tree's selected node
									// before showNodeInfo redraws, and the handler returns without
									// inserting.
									activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
									showNodeInfo();
									return;
								}
							}
							// This is the reverse case: with a resource selected, a drop on an
							// employee shift offers to set the shift's ResId.
							if (spell.MpType == ManPlanType.ManPlanUser && this.activeNodeInfo.nodeType == ManPlanType.Resource)
							{
								DialogResult dialogResult2 = MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + spell.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo);
								if (dialogResult2 == DialogResult.Yes)
								{
									SqlConnection connection2 = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
									SqlCommand sqlCommand2 = new SqlCommand("", connection2);
									sqlCommand2.CommandText = "Update spells set ResId = @resId where SpellId = @spellId";
									sqlCommand2.Parameters.AddWithValue("@resId", (object)activeNodeInfo.resId ?? "");
									sqlCommand2.Parameters.AddWithValue("@spellId", (object)spell.Id ?? "");
									connection2.Open();
									sqlCommand2.ExecuteNonQuery();
									connection2.Close();
									activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
									showNodeInfo();
									return;
								}
							}
						}
					}
				}

				// The template is looked up by the company of the selected node and the name
				// currently shown in cbSpells.
				SqlConnection connection3 = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
				SqlCommand sqlCommand3 = new SqlCommand("", connection3);
				connection3.Open();
				sqlCommand3.CommandText = "Select * from Period where CompanyId = @companyId and Name = @periodName";
				sqlCommand3.Parameters.AddWithValue("@companyId", (object)activeNodeInfo.comId ?? "");
				sqlCommand3.Parameters.AddWithValue("@periodName", this.cbSpells.Text ?? "");
				DataSet dataSet = new DataSet();
				SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand3);
				adapter.Fill(dataSet);
				TimeSpan duration = default(TimeSpan);
				// If no matching row has a non-empty ToTime, both ends stay at about the current
				// time, so a Floating shift gets a length of about zero and Exact mode uses the
				// current clock time.
				DateTime periodFrom = Convert.ToDateTime(DateTime.Now);
				DateTime periodTo = Convert.ToDateTime(DateTime.Now);
				string break1From = "";
				string break2From = "";
				string break3From = "";
				string break4From = "";
				string break1To = "";
				string break2To = "";
				string break3To = "";
				string break4To = "";
				DataRowCollection rows = dataSet.Tables[0].Rows;
				// Each row with a non-empty ToTime overwrites the values taken before it, so with
				// duplicate template names the last such row wins.
				foreach (DataRow row in rows)
				{
					if (row["ToTime"].ToString().Trim() != "")
					{
						periodFrom = Convert.ToDateTime(row["FromTime"]);
						periodTo = Convert.ToDateTime(row["ToTime"]);
						break1From = row["Break1FromTime"].ToString().Trim();
						break2From = row["Break2FromTime"].ToString().Trim();
						break3From = row["Break3FromTime"].ToString().Trim();
						break4From = row["Break4FromTime"].ToString().Trim();
						break1To = row["Break1ToTime"].ToString().Trim();
						break2To = row["Break2ToTime"].ToString().Trim();
						break3To = row["Break3ToTime"].ToString().Trim();
						break4To = row["Break4ToTime"].ToString().Trim();
						// A template that ends before it starts crosses midnight. For example,
						// 22:00 to 06:00 becomes 06:00 on the following day, an 8-hour span.
						if (periodTo < periodFrom)
						{
							periodTo = periodTo.AddDays(1.0);
						}
					}
				}
				// The day view has one day column, right of its time column, so every drop is on
				// column 1, which is dateFrom. Only the Exact mode uses the index.
				int dayIndex = 1;
				// The hour is the whole number of minutes below the header divided by 60. At 0.5
				// pixels per minute, y = 340 gives (340 - 40) / 0.5 = 600 minutes, which is hour
				// 10.
				int startHour = Convert.ToInt32(Math.Truncate((double)((float)(point.Y - headerHeight) / pixelsPerMinute / 60f)));
				// Convert.ToInt32 rounds the remainder to the nearest whole number instead of
				// truncating it, so a remainder of 12.6 minutes becomes 13.
				int startMinute = Convert.ToInt32((float)(point.Y - headerHeight) / pixelsPerMinute % 60f);
				// Minutes snap to the nearest quarter: 52 to 59 move to the next full hour, 0 to 7
				// go to :00, 8 to 22 go to :15, 23 to 37 go to :30, and 38 to 51 go to :45. For
				// example, 10:53 becomes 11:00.
				if (StartMDI.settings.SnapToGrid)
				{
					if (startMinute >= 52 || startMinute <= 7)
					{
						if (startMinute >= 52)
						{
							startHour++;
						}
						startMinute = 0;
					}
					if (startMinute > 7 && startMinute <= 22)
					{
						startMinute = 15;
					}
					if (startMinute > 22 && startMinute <= 37)
					{
						startMinute = 30;
					}
					if (startMinute > 37 && startMinute <= 51)
					{
						startMinute = 45;
					}
				}
				int endHour = 0;
				int endMinute = 0;
				// Floating mode keeps the template's length from the snapped start. Only Hours and
				// Minutes are read, so a length of a full day or more loses its days.
				if (frmSettings.DragAndDropSpellType == DragAndDropType.Floating)
				{
					duration = periodTo.Subtract(periodFrom);
					// Hours and minutes are added separately and the minutes are carried
					// afterwards. For example, a start of 20:45 with an 8:30 length gives 28 hours
					// and 75 minutes, carried to 29:15, which is later wrapped to 05:15 on the
					// next day.
					endHour = startHour + Convert.ToInt32(duration.Hours);
					endMinute = startMinute + Convert.ToInt32(duration.Minutes);
					if (endMinute >= 60)
					{
						endHour++;
						endMinute -= 60;
					}
				}
				string startHourText = "";
				string startMinuteText = "";
				// The start parts are zero-padded so the built text reads HH:mm, for example
				// 09:05.
				if (startHour < 10)
				{
					startHourText = "0" + startHour;
				}
				else
				{
					startHourText = startHour.ToString();
				}
				if (startMinute < 10)
				{
					startMinuteText = "0" + startMinute;
				}
				else
				{
					startMinuteText = startMinute.ToString();
				}
				string endHourText = "";
				string endMinuteText = "";
				string spellFrom = "";
				string spellTo = "";
				// Exact mode ignores the drop height and uses the template's own clock times. The
				// date is dateFrom plus dayIndex - 1.
				if (frmSettings.DragAndDropSpellType == DragAndDropType.Exact)
				{
					// These Exact-mode texts are not padded. They are only compared by hour; the
					// stored times come from periodFrom and periodTo formatted as HH:mm:00.
					startHourText = periodFrom.Hour.ToString();
					startMinuteText = periodFrom.Minute.ToString();
					endHourText = periodTo.Hour.ToString();
					endMinuteText = periodTo.Minute.ToString();
					// A start hour above the end hour marks an overnight template, so the end goes
					// on the following day. For example, 22:00 to 06:00 dropped on the 5th runs
					// until 06:00 on the 6th.
					if (Convert.ToInt32(startHourText) > Convert.ToInt32(endHourText))
					{
						spellTo = dateFrom.AddDays(dayIndex).ToString("yyyy-MM-dd") + " " + periodTo.ToString("HH:mm:00");
						spellFrom = dateFrom.AddDays(dayIndex - 1).ToString("yyyy-MM-dd") + " " + periodFrom.ToString("HH:mm:00");
					}
					else
					{
						spellTo = dateFrom.AddDays(dayIndex - 1).ToString("yyyy-MM-dd") + " " + periodTo.ToString("HH:mm:00");
						spellFrom = dateFrom.AddDays(dayIndex - 1).ToString("yyyy-MM-dd") + " " + periodFrom.ToString("HH:mm:00");
					}
				}
				else
				{
					// In Floating mode the shift is always placed on dateFrom. An end hour of 24
					// or more is moved to the next calendar day, so 20:00 plus 6 hours ends at
					// 02:00 the next day.
					if (endHour >= 24)
					{
						endHour -= 24;
						if (endHour < 10)
						{
							endHourText = "0" + endHour;
						}
						else
						{
							endHourText = endHour.ToString();
						}
						if (endMinute < 10)
						{
							endMinuteText = "0" + endMinute;
						}
						else
						{
							endMinuteText = endMinute.ToString();
						}
						spellTo = dateFrom.AddDays(1.0).ToString("yyyy-MM-dd") + " " + endHourText + ":" + endMinuteText + ":00";
					}
					else
					{
						if (endHour < 10)
						{
							endHourText = "0" + endHour;
						}
						else
						{
							endHourText = endHour.ToString();
						}
						if (endMinute < 10)
						{
							endMinuteText = "0" + endMinute;
						}
						else
						{
							endMinuteText = endMinute.ToString();
						}
						spellTo = dateFrom.ToString("yyyy-MM-dd") + " " + endHourText + ":" + endMinuteText + ":00";
					}
					spellFrom = dateFrom.ToString("yyyy-MM-dd") + " " + startHourText + ":" + startMinuteText + ":00";
				}
				// The insert reuses sqlCommand3 on the still-open connection, so @companyId and
				// @periodName from the select remain in its Parameters.
				switch (activeNodeInfo.nodeType)
				{
					case ManPlanType.ManPlanUser:
						// Employee shifts carry the template's trimmed break times as text.
						// PeriodId, TypeOfReqId and CustId are written as the literal '0'.
						sqlCommand3.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellId,@comId,@resId,@empId,'0','0','0',@datefrom,@dateto,@break1From,@break2From,@break3From,@break4From,@break1To,@break2To,@break3To,@break4To,@created,@updated)";
						sqlCommand3.Parameters.AddWithValue("@spellId", nextSpellId);
						sqlCommand3.Parameters.AddWithValue("@comId", (object)activeNodeInfo.comId ?? "");
						sqlCommand3.Parameters.AddWithValue("@resId", (object)activeNodeInfo.resId ?? "");
						sqlCommand3.Parameters.AddWithValue("@empId", (object)activeNodeInfo.userId ?? "");
						sqlCommand3.Parameters.AddWithValue("@break1From", break1From);
						sqlCommand3.Parameters.AddWithValue("@break2From", break2From);
						sqlCommand3.Parameters.AddWithValue("@break3From", break3From);
						sqlCommand3.Parameters.AddWithValue("@break4From", break4From);
						sqlCommand3.Parameters.AddWithValue("@break1To", break1To);
						sqlCommand3.Parameters.AddWithValue("@break2To", break2To);
						sqlCommand3.Parameters.AddWithValue("@break3To", break3To);
						sqlCommand3.Parameters.AddWithValue("@break4To", break4To);
						// The built date texts are assigned to DateTime-typed parameters, so they
						// are converted to DateTime when the command runs.
						sqlCommand3.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = spellFrom;
						sqlCommand3.Parameters.Add("@dateto", SqlDbType.DateTime).Value = spellTo;
						sqlCommand3.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
						sqlCommand3.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
						break;
					case ManPlanType.Resource:
						// Resource shifts are stored without breaks, so empty strings are written
						// in place of the template's break times.
						sqlCommand3.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellId,@comId,@resId,@empId,'0','0','0',@datefrom,@dateto,'','','','','','','','',@created,@updated)";
						sqlCommand3.Parameters.AddWithValue("@spellId", nextSpellId);
						sqlCommand3.Parameters.AddWithValue("@comId", (object)activeNodeInfo.comId ?? "");
						sqlCommand3.Parameters.AddWithValue("@resId", (object)activeNodeInfo.resId ?? "");
						sqlCommand3.Parameters.AddWithValue("@empId", (object)activeNodeInfo.userId ?? "");
						sqlCommand3.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = spellFrom;
						sqlCommand3.Parameters.Add("@dateto", SqlDbType.DateTime).Value = spellTo;
						sqlCommand3.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
						sqlCommand3.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
						break;
					// For a company node the command text is still the period select, so the
					// ExecuteNonQuery below runs that select and inserts nothing.
					case ManPlanType.Company:
						break;
				}
				sqlCommand3.ExecuteNonQuery();
				sqlCommand3.Parameters.Clear();
				connection3.Close();
				// After the insert, showNodeInfo redraws without reloading activeNodeInfo, unlike
				// the two linking paths.
				showNodeInfo();
			}
			catch (Exception ex)
			{
				// Any failure in the lookup, date conversion or SQL ends up here and is logged and
				// shown in a message box. Updates or inserts that already ran are not rolled back,
				// since no transaction is used.
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " weeklyCalendar1_DragDrop", 
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
