/*
 * Saves, totals and looks up the shifts (clSpell items) of whichever of the three calendar
 * controls matches frmSettings.CalenderPeriodView. Calendar change events set isDirty and enable
 * the save and undo buttons. The save handler sends each shift's pending insert, delete or update
 * through one open SqlConnection and one reused SqlCommand, then clears isDirty and disables the
 * buttons. Change events recompute gross hours, break hours and effective hours, and compare the
 * effective hours with the weekly working hours on spellMeter1. Select events reread the shift's
 * row by SpellId and show its employee or resource, and closing the form stores the form settings
 * and then offers to save if isDirty is set.
 */
namespace se.alvotix.FreeManPlan
{
    #region Using directives

    using System;
    using System.Drawing;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using CrystalDecisions;
    using CrystalDecisions.CrystalReports;
    using CrystalDecisions.Shared;
    using CrystalDecisions.Windows.Forms;
    using Communicator;

    #endregion

    public partial class Company : System.Windows.Forms.Form
    {
       private static void AddSpellParameters(SqlCommand cmd, clSpell sp)
       {
           // Each name here must match a placeholder in the insert text, and its position must
           // match the value at the same index in the values array below.
           string[] names = { "@spellid", "@comid", "@resid", "@empid", "@periodid", "@typeofreqid", "@custid",
               "@break1from", "@break2from", "@break3from", "@break4from",
               "@break1to", "@break2to", "@break3to", "@break4to" };
           // The break times are bound as they are held on the shift, without conversion, while
           // FromTime and ToTime are bound separately by the caller as typed DateTime parameters.
           object[] values = { sp.Id, sp.ComId, sp.ResId, sp.EmpId, sp.PeriodId, sp.TypeOfReqId, sp.CustId,
               sp.Break1FromTime, sp.Break2FromTime, sp.Break3FromTime, sp.Break4FromTime,
               sp.Break1ToTime, sp.Break2ToTime, sp.Break3ToTime, sp.Break4ToTime };
           for (int i = 0; i < names.Length; i++)
           {
               // A null value, such as an unset break time, is sent as an empty string instead of
               // null.
               cmd.Parameters.AddWithValue(names[i], values[i] ?? "");
           }
       }

       /// <summary>
       /// Writes the pending changes of the calendar selected in frmSettings.CalenderPeriodView to
       /// the Spells table. Each shift's Status chooses insert, delete or update, and shifts marked
       /// Unchanged are skipped.
       /// </summary>
       private void btnSaveAllSpellsInCalender_Click(object sender, System.EventArgs e)
       {
           //lägg till informationen till sqltabellen

           try
           {
               StartMDI.log.writeToLog("Begin Company - btnSaveAllSpellsInCalender_Click");
               // This inner catch handles every error raised while opening, writing or resetting
               // the buttons. The outer catch only sees exceptions from the first log call or from
               // inside this catch block.
               try
               {
                   // The connection string is taken by index from the configuration collection,
                   // not by name. The select handlers below use the same index.
                   SqlConnection con = new SqlConnection((System.Configuration.ConfigurationManager.ConnectionStrings[1]).ToString());
                   // One command with empty text is reused for every statement. Each case replaces
                   // CommandText and ends with Parameters.Clear; without that, the previous
                   // shift's parameters would stay bound to the command.
                   SqlCommand cmd = new SqlCommand("", con);
                   // The connection is opened once, before the loop, and every statement below
                   // runs on it.
                   con.Open();
                   // The three view checks are separate ifs, but the setting holds one view at a
                   // time, so only the matching calendar's shifts are written.
                   if (frmSettings.CalenderPeriodView == CalenderPeriod.Week)
                   {
                       foreach (clSpell sp in weeklyCalendar1.Spell)
                       {
                           switch (sp.Status)
                           {
                               case SpellStatus.Added:
                                   // A new id is fetched before the insert and stored on the
                                   // shift. Later Deleted or Updated statements for this shift
                                   // then target the row that was just inserted.
                                   sp.Id = (int)clSpell.getNextSpellId();

                                   // The column list and the values list are in the same order.
                                   // FromTime, ToTime, Created and Updated are bound below as
                                   // typed DateTime parameters.
                                   cmd.CommandText = "Insert into Spells" +
                                       "(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime," +
                                       "Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime" +
                                       ",Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) " +
                                       "values(@spellid,@comid,@resid,@empid,@periodid,@typeofreqid,@custid" +
                                       ",@datefrom,@dateto," +
                                       "@break1from,@break2from,@break3from,@break4from," +
                                       "@break1to,@break2to,@break3to,@break4to" +
                                       ",@created,@updated)";
                                   AddSpellParameters(cmd, sp);
                                   cmd.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = sp.FromTime;
                                   cmd.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = sp.ToTime;
                                   // Created and Updated each read DateTime.Now separately, so the
                                   // two stored times can differ by a few ticks.
                                   cmd.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                   cmd.Parameters.Add("@updated", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                   // If this throws, the loop stops at this shift. Shifts written
                                   // before it are already Unchanged, the rest keep their status,
                                   // and the buttons are not reset because the lines after the
                                   // loops are never reached.
                                   cmd.ExecuteNonQuery();
                                   cmd.Parameters.Clear();
                                   // After a successful write the shift is marked Unchanged, so the
                                   // next save skips it instead of inserting it a second time.
                                   sp.Status = SpellStatus.Unchanged;
                                   break;
                               // A deleted shift is removed by SpellId only. Its Status stays
                               // Deleted, which both total methods below also skip.
                               case SpellStatus.Deleted:
                                   cmd.CommandText = "Delete from spells where SpellId = @spellid";
                                   cmd.Parameters.AddWithValue("@spellid", sp.Id);
                                   cmd.ExecuteNonQuery();
                                   cmd.Parameters.Clear();
                                   break;
                               // This statement rewrites only FromTime and ToTime. The break times
                               // and the other columns of the row keep their stored values.
                               case SpellStatus.Updated:
                                   //Uppdatera sqlbasen med de nya tiderna
                                   cmd.CommandText = "update spells set FromTime = @datefrom,ToTime = @dateto where SpellId = @spellid";
                                   cmd.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = sp.FromTime;
                                   cmd.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = sp.ToTime;
                                   cmd.Parameters.AddWithValue("@spellid", sp.Id);
                                   cmd.ExecuteNonQuery();
                                   cmd.Parameters.Clear();
                                   sp.Status = SpellStatus.Unchanged;
                                   break;
                               case SpellStatus.Unchanged:
                                   break;
                           }
                       }
                   }
                   // Same Added, Deleted and Updated handling as the week branch, applied to the
                   // month calendar's shifts.
                   if (frmSettings.CalenderPeriodView == CalenderPeriod.Month)
                   {
                       foreach (clSpell sp in monthlyCalendar1.Spell)
                       {
                           switch (sp.Status)
                           {
                               case SpellStatus.Added:
                                   sp.Id = (int)clSpell.getNextSpellId();

                                   cmd.CommandText = "Insert into Spells" +
                                       "(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime," +
                                       "Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime" +
                                       ",Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) " +
                                       "values(@spellid,@comid,@resid,@empid,@periodid,@typeofreqid,@custid" +
                                       ",@datefrom,@dateto," +
                                       "@break1from,@break2from,@break3from,@break4from," +
                                       "@break1to,@break2to,@break3to,@break4to" +
                                       ",@created,@updated)";
                                   AddSpellParameters(cmd, sp);
                                   cmd.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = sp.FromTime;
                                   cmd.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = sp.ToTime;
                                   cmd.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                   cmd.Parameters.Add("@updated", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                   cmd.ExecuteNonQuery();
                                   cmd.Parameters.Clear();
                                   sp.Status = SpellStatus.Unchanged;
                                   break;
                               case SpellStatus.Deleted:
                                   cmd.CommandText = "Delete from spells where SpellId = @spellid";
                                   cmd.Parameters.AddWithValue("@spellid", sp.Id);
                                   cmd.ExecuteNonQuery();
                                   cmd.Parameters.Clear();
                                   break;
                               case SpellStatus.Updated:
                                   //Uppdatera sqlbasen med de nya tiderna
                                   cmd.CommandText = "update spells set FromTime = @datefrom,ToTime = @dateto where SpellId = @spellid";
                                   cmd.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = sp.FromTime;
                                   cmd.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = sp.ToTime;
                                   cmd.Parameters.AddWithValue("@spellid", sp.Id);
                                   cmd.ExecuteNonQuery();
                                   cmd.Parameters.Clear();
                                   sp.Status = SpellStatus.Unchanged;
                                   break;
                               case SpellStatus.Unchanged:
                                   break;
                           }
                       }
                   }
                   // Same handling again, for the day calendar's shifts.
                   if (frmSettings.CalenderPeriodView == CalenderPeriod.Day)
                   {
                       foreach (clSpell sp in dailyCalendar1.Spell)
                       {
                           switch (sp.Status)
                           {
                               case SpellStatus.Added:
                                   sp.Id = (int)clSpell.getNextSpellId();

                                   cmd.CommandText = "Insert into Spells" +
                                       "(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime," +
                                       "Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime" +
                                       ",Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) " +
                                       "values(@spellid,@comid,@resid,@empid,@periodid,@typeofreqid,@custid" +
                                       ",@datefrom,@dateto," +
                                       "@break1from,@break2from,@break3from,@break4from," +
                                       "@break1to,@break2to,@break3to,@break4to" +
                                       ",@created,@updated)";
                                   AddSpellParameters(cmd, sp);
                                   cmd.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = sp.FromTime;
                                   cmd.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = sp.ToTime;
                                   cmd.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                   cmd.Parameters.Add("@updated", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                   cmd.ExecuteNonQuery();
                                   cmd.Parameters.Clear();
                                   sp.Status = SpellStatus.Unchanged;
                                   break;
                               case SpellStatus.Deleted:
                                   cmd.CommandText = "Delete from spells where SpellId = @spellid";
                                   cmd.Parameters.AddWithValue("@spellid", sp.Id);
                                   cmd.ExecuteNonQuery();
                                   cmd.Parameters.Clear();
                                   break;
                               case SpellStatus.Updated:
                                   //Uppdatera sqlbasen med de nya tiderna
                                   cmd.CommandText = "update spells set FromTime = @datefrom,ToTime = @dateto where SpellId = @spellid";
                                   cmd.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = sp.FromTime;
                                   cmd.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = sp.ToTime;
                                   cmd.Parameters.AddWithValue("@spellid", sp.Id);
                                   cmd.ExecuteNonQuery();
                                   cmd.Parameters.Clear();
                                   sp.Status = SpellStatus.Unchanged;
                                   break;
                               case SpellStatus.Unchanged:
                                   break;
                           }
                       }
                   }


                   // The connection is closed here only after every shift has been written.
                   con.Close();

                   // Once all writes succeed, save, undo and redo are disabled and isDirty is
                   // cleared, so AskToSaveSpells will not prompt again until a calendar raises its
                   // isDirty event.
                   btnSaveAllSpellsInCalender.Enabled = false;
                   isDirty = false;
                   btnUndo.Enabled = false;
                   btnRedo.Enabled = false;
               }
               catch (Exception ex)
               {
                      // A database error is shown with its raw message and no caption, and the
                      // dirty state and buttons are left as they were.
                      StartMDI.log.writeToLog("Begin Company - btnSaveAllSpellsInCalender_Click ex=" + ex.Message);
                       MessageBox.Show(ex.Message);
               }
           }
           catch (Exception ex)
           {
               // The caption is language string 1144 followed by the name of the current method,
               // the same pattern used by the other handlers here.
               StartMDI.log.writeToLog("Exception:" + ex.Message);
               MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) +
                  " " + System.Reflection.MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
           }
       }

       /// <summary>
       /// Raised by the weekly calendar when its shifts change. Sets the isDirty flag checked by
       /// AskToSaveSpells and enables undo and save; redo is not enabled here.
       /// </summary>
       private void weeklyCalendar1_isDirty(object sender, System.EventArgs e)
       {
           StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_isDirty");
           isDirty = true;
           btnUndo.Enabled = true;
           btnSaveAllSpellsInCalender.Enabled = true;
       }

       /// <summary>
       /// Day calendar counterpart of the weekly handler: sets isDirty and enables undo and save.
       /// </summary>
       private void dailyCalendar1_isDirty(object sender, System.EventArgs e)
       {
           StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_isDirty");
           btnUndo.Enabled = true;
           isDirty = true;
           btnSaveAllSpellsInCalender.Enabled = true;
       }

       /// <summary>
       /// Month calendar counterpart: sets isDirty and enables undo and save.
       /// </summary>
       private void monthlyCalendar1_isDirty(object sender, System.EventArgs e)
       {
           StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_isDirty");
           btnUndo.Enabled = true;
           isDirty = true;
           btnSaveAllSpellsInCalender.Enabled = true;
       }
        
      
        /// <summary>
        /// Opens the ShowSpellsForPeriod dialog only when the active tree node is a ManPlanUser.
        /// For any other node type the switch matches nothing and no dialog opens.
        /// </summary>
        private void printSchema_Click(object sender, System.EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - printSchema_Click");
                                    ShowSpellsForPeriod frmPrintSchema;
                    switch (activeNodeInfo.nodeType)
                    {
                        case ManPlanType.ManPlanUser:
                            frmPrintSchema = new ShowSpellsForPeriod();
                            // ObjId is set before ShowSpellForEmp is called, and ShowDialog keeps
                            // this form blocked until the dialog is closed.
                            frmPrintSchema.ObjId = activeNodeInfo.userId;
                            frmPrintSchema.ShowSpellForEmp();
                            frmPrintSchema.ShowDialog();
                            break;
                            
                    }
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) +
                   " " + System.Reflection.MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
       /// <summary>
       /// Prompts only when isDirty is set. Yes runs the save handler directly. No just clears
       /// isDirty so the prompt is not repeated, leaving the calendar's unsaved statuses and the
       /// buttons unchanged.
       /// </summary>
       private void AskToSaveSpells()
       {
          StartMDI.log.writeToLog("Begin Company - AskToSaveSpells");
           if (isDirty)
           {
               DialogResult r = MessageBox.Show(lang.getLngString(1148, StartMDI.settings.Language),
                   lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.YesNo);
               if (r == DialogResult.Yes)
               {
                   // The save handler reads neither sender nor the event args, so null is passed
                   // for the args.
                   btnSaveAllSpellsInCalender_Click(this, null);

               }
               else { isDirty = false; }
           }
       }

       /// <summary>
       /// Shows the gross length of every non-deleted shift in the current view, without
       /// subtracting breaks. Example: shifts 08:00–16:30 and 09:00–12:00 give 8.5 + 3 = 11.5
       /// hours, displayed as "11.50".
       /// </summary>
       private void SumSpellTime()
       {
           try
           {
               StartMDI.log.writeToLog("Begin Company - SumSpellTime");
               TimeSpan tSum = new TimeSpan(0, 0, 0, 0);
               if (frmSettings.CalenderPeriodView == CalenderPeriod.Week)
               {
                   foreach (clSpell tsp in weeklyCalendar1.Spell)
                   {
                       // Deleted shifts stay in the calendar's collection until saved, so they are
                       // excluded to make the total match what will remain after the next save.
                       if (tsp.Status != SpellStatus.Deleted)
                       {
                           tSum = tSum + (tsp.ToTime - tsp.FromTime);
                       }
                   }
               }
               if (frmSettings.CalenderPeriodView == CalenderPeriod.Day)
               {
                   foreach (clSpell tsp in dailyCalendar1.Spell)
                   {
                       if (tsp.Status != SpellStatus.Deleted)
                       {
                           tSum = tSum + (tsp.ToTime - tsp.FromTime);
                       }

                   }
               }

               if (frmSettings.CalenderPeriodView == CalenderPeriod.Month)
               {
                   foreach (clSpell tsp in monthlyCalendar1.Spell)
                   {
                       if (tsp.Status != SpellStatus.Deleted)
                       {
                           tSum = tSum + (tsp.ToTime - tsp.FromTime);
                       }

                   }
               }

               // The "f2" format uses the current culture, so the decimal separator follows the
               // user's settings.
               tbSumTime.Text = string.Format("{0:f2}", tSum.TotalHours);

           }
           catch (Exception ex)
           {
               StartMDI.log.writeToLog("Exception:" + ex.Message);
               MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) +
                   " " + System.Reflection.MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
           }
       }



       /// <summary>
       /// Computes effective hours (each non-deleted shift's length minus its breaks) into the form
       /// field tsEffectiveTime and total break hours into tSum. It then sets spellMeter1 against
       /// the weekly hours in manPlanUserWorkingHourAWeek, scaled to the current view, and fills
       /// tbRealTime and tbSumBreaks.
       /// </summary>
       private void SumSpellEffectiveTime()
       {

           try
           {
               StartMDI.log.writeToLog("Begin Company - SumSpellEffectiveTime");
               // The field is reset on every call because the loops below only add to it and
               // subtract from it.
               tsEffectiveTime = new TimeSpan(0, 0, 0, 0);
               TimeSpan tSum = new TimeSpan(0, 0, 0, 0);
               // The tstemp variables each hold one break's length for the current shift and are
               // overwritten for every shift.
               TimeSpan tstemp = new TimeSpan(0, 0, 0, 0);

               TimeSpan tstemp1 = new TimeSpan(0, 0, 0, 0);
               TimeSpan tstemp2 = new TimeSpan(0, 0, 0, 0);
               TimeSpan tstemp3 = new TimeSpan(0, 0, 0, 0);


               // The calendar of frmSettings.CalenderPeriodView is summed, as in the save routine.
               // The show buttons would not do: under Mono they read as disabled while a dialog
               // is open.
               if (frmSettings.CalenderPeriodView == CalenderPeriod.Week)
               {
                   foreach (clSpell tsp in weeklyCalendar1.Spell)
                   {
                       if (tsp.Status != SpellStatus.Deleted)
                       {
                           tsEffectiveTime += tsp.ToTime - tsp.FromTime;
                           // A break counts only when both its from text and its to text are
                           // non-blank. Convert.ToDateTime parses them with the current culture,
                           // and unparsable text throws, which the catch below reports.
                           if (tsp.Break1FromTime.Trim() != "" && tsp.Break1ToTime.Trim() != "")
                           {
                               // Example: a break from 12:00 to 12:30 takes 0.5 hours off the
                               // effective time and adds 0.5 hours to the break total tSum.
                               tstemp = Convert.ToDateTime(tsp.Break1ToTime) - Convert.ToDateTime(tsp.Break1FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp;
                               tSum += (Convert.ToDateTime(tsp.Break1ToTime) - Convert.ToDateTime(tsp.Break1FromTime));

                           }
                           if (tsp.Break2FromTime.Trim() != "" && tsp.Break2ToTime.Trim() != "")
                           {
                               tstemp1 = Convert.ToDateTime(tsp.Break2ToTime) - Convert.ToDateTime(tsp.Break2FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp1;
                               tSum += (Convert.ToDateTime(tsp.Break2ToTime) - Convert.ToDateTime(tsp.Break2FromTime));
                           }
                           if (tsp.Break3FromTime.Trim() != "" && tsp.Break3ToTime.Trim() != "")
                           {
                               tstemp2 = Convert.ToDateTime(tsp.Break3ToTime) - Convert.ToDateTime(tsp.Break3FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp2;
                               tSum += (Convert.ToDateTime(tsp.Break3ToTime) - Convert.ToDateTime(tsp.Break3FromTime));
                           }
                           if (tsp.Break4FromTime.Trim() != "" && tsp.Break4ToTime.Trim() != "")
                           {
                               tstemp3 = Convert.ToDateTime(tsp.Break4ToTime) - Convert.ToDateTime(tsp.Break4FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp3;
                               tSum += (Convert.ToDateTime(tsp.Break4ToTime) - Convert.ToDateTime(tsp.Break4FromTime));
                           }


                       }
                   }
               }
               if (frmSettings.CalenderPeriodView == CalenderPeriod.Day)
               {
                   foreach (clSpell tsp in dailyCalendar1.Spell)
                   {
                       if (tsp.Status != SpellStatus.Deleted)
                       {
                           // Day view: same rule as the week loop; the shift length is added
                           // first, then each break that has both times is subtracted and added to
                           // tSum.
                           tsEffectiveTime = tsEffectiveTime + (tsp.ToTime - tsp.FromTime);
                           if (tsp.Break1FromTime.Trim() != "" && tsp.Break1ToTime.Trim() != "")
                           {
                               tstemp = Convert.ToDateTime(tsp.Break1ToTime) - Convert.ToDateTime(tsp.Break1FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp;
                               tSum += (Convert.ToDateTime(tsp.Break1ToTime) - Convert.ToDateTime(tsp.Break1FromTime));
                           }
                           if (tsp.Break2FromTime.Trim() != "" && tsp.Break2ToTime.Trim() != "")
                           {
                               tstemp1 = Convert.ToDateTime(tsp.Break2ToTime) - Convert.ToDateTime(tsp.Break2FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp1;
                               tSum += (Convert.ToDateTime(tsp.Break2ToTime) - Convert.ToDateTime(tsp.Break2FromTime));
                           }
                           if (tsp.Break3FromTime.Trim() != "" && tsp.Break3ToTime.Trim() != "")
                           {
                               tstemp2 = Convert.ToDateTime(tsp.Break3ToTime) - Convert.ToDateTime(tsp.Break3FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp2;
                               tSum += (Convert.ToDateTime(tsp.Break3ToTime) - Convert.ToDateTime(tsp.Break3FromTime));
                           }
                           if (tsp.Break4FromTime.Trim() != "" && tsp.Break4ToTime.Trim() != "")
                           {
                               tstemp3 = Convert.ToDateTime(tsp.Break4ToTime) - Convert.ToDateTime(tsp.Break4FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp3;
                               tSum += (Convert.ToDateTime(tsp.Break4ToTime) - Convert.ToDateTime(tsp.Break4FromTime));
                           }

                       }

                   }
               }



               if (frmSettings.CalenderPeriodView == CalenderPeriod.Month)
               {
                   foreach (clSpell tsp in monthlyCalendar1.Spell)
                   {
                       if (tsp.Status != SpellStatus.Deleted)
                       {
                           // Month view: same accumulation again, over the month calendar's
                           // shifts.
                           tsEffectiveTime = tsEffectiveTime + (tsp.ToTime - tsp.FromTime);
                           if (tsp.Break1FromTime.Trim() != "" && tsp.Break1ToTime.Trim() != "")
                           {
                               tstemp = Convert.ToDateTime(tsp.Break1ToTime) - Convert.ToDateTime(tsp.Break1FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp;
                               tSum += (Convert.ToDateTime(tsp.Break1ToTime) - Convert.ToDateTime(tsp.Break1FromTime));
                           }
                           if (tsp.Break2FromTime.Trim() != "" && tsp.Break2ToTime.Trim() != "")
                           {
                               tstemp1 = Convert.ToDateTime(tsp.Break2ToTime) - Convert.ToDateTime(tsp.Break2FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp1;
                               tSum += (Convert.ToDateTime(tsp.Break2ToTime) - Convert.ToDateTime(tsp.Break2FromTime));
                           }
                           if (tsp.Break3FromTime.Trim() != "" && tsp.Break3ToTime.Trim() != "")
                           {
                               tstemp2 = Convert.ToDateTime(tsp.Break3ToTime) - Convert.ToDateTime(tsp.Break3FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp2;
                               tSum += (Convert.ToDateTime(tsp.Break3ToTime) - Convert.ToDateTime(tsp.Break3FromTime));
                           }
                           if (tsp.Break4FromTime.Trim() != "" && tsp.Break4ToTime.Trim() != "")
                           {
                               tstemp3 = Convert.ToDateTime(tsp.Break4ToTime) - Convert.ToDateTime(tsp.Break4FromTime);
                               tsEffectiveTime = tsEffectiveTime - tstemp3;
                               tSum += (Convert.ToDateTime(tsp.Break4ToTime) - Convert.ToDateTime(tsp.Break4FromTime));
                           }

                       }
                   }
               }
               {
                   manPlanUserWorkingHourAWeek = manPlanUserWorkingHourAWeek.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                   double result = Convert.ToDouble(manPlanUserWorkingHourAWeek);
                   // With a positive weekly target the meter is scaled against it; otherwise a
                   // fixed level is used.
                   if (result > 0)

                   {
                       // These view checks run one after another. Only the branch of the stored
                       // period runs.
                       if (frmSettings.CalenderPeriodView == CalenderPeriod.Week)
                       {
                           // The percentage of the weekly target is halved, so reaching the target
                           // gives level 50. Example: 30 effective hours against 40 is 75 percent,
                           // and 75 / 2 in integer division gives 37; the display shows "-10.00".
                           spellMeter1.SpellLevel = Convert.ToInt32((tsEffectiveTime.TotalHours / result) * 100) / 2;
                           spellMeter1.DisplayValue = string.Format("{0:f2}", (tsEffectiveTime.TotalHours - result));
                       }
                       if (frmSettings.CalenderPeriodView == CalenderPeriod.Day)
                       {
                           // The day target is the weekly hours divided by 7. Example: 40 / 7 ≈
                           // 5.714, and 8 hours is 140 percent, giving level 70 and a display of
                           // "2.29".
                           spellMeter1.SpellLevel = Convert.ToInt32((tsEffectiveTime.TotalHours / (result / 7)) * 100) / 2;
                           spellMeter1.DisplayValue = string.Format("{0:f2}", (tsEffectiveTime.TotalHours - (result / 7)));
                       }
                       if (frmSettings.CalenderPeriodView == CalenderPeriod.Month)
                       {
                           // The month target is the daily target times nrOfDaysInMonth. Example:
                           // 40 hours and 30 days give 171.43; 160 hours is 93.33 percent, which
                           // Convert.ToInt32 rounds to 93, so the level is 46 and the display
                           // "-11.43".
                           spellMeter1.SpellLevel = Convert.ToInt32((tsEffectiveTime.TotalHours / ((result / 7) * nrOfDaysInMonth)) * 100) / 2;
                           spellMeter1.DisplayValue = string.Format("{0:f2}", (tsEffectiveTime.TotalHours - ((result / 7) * nrOfDaysInMonth)));
                       }
                   }
                   else
                   {
                       // With no positive target, any effective time shows the full level 100 and
                       // none shows 50. DisplayValue is not touched in this branch and keeps its
                       // last value.
                       if (tsEffectiveTime.TotalHours > 0)
                       {
                           spellMeter1.SpellLevel = 100;


                       }
                       else { spellMeter1.SpellLevel = 50; }
                   }
                   // Effective hours and break hours are shown with two decimals, in the current
                   // culture's format.
                   tbRealTime.Text = string.Format("{0:f2}", tsEffectiveTime.TotalHours);
                   tbSumBreaks.Text = string.Format("{0:f2}", tSum.TotalHours);
               }
           }
           catch (Exception ex)
           {
               StartMDI.log.writeToLog("Exception:" + ex.Message);
               MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) +
                   " " + System.Reflection.MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
           }
       }

        /// <summary>
        /// Recomputes the gross total first, then the effective and break totals. Each of those
        /// methods catches its own errors, so this catch only sees the log call.
        /// </summary>
        private void weeklyCalendar1_SpellIsChanged(object sender, System.EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_SpellIsChanged");
                SumSpellTime();
                SumSpellEffectiveTime();
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) +
                   " " + System.Reflection.MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears the four MDI status fields, then stores the picked date, the location and the
        /// size, and persists frmSettings before asking about unsaved shifts. e.Cancel is never
        /// set, so the form closes whatever the user answers.
        /// </summary>
        private void Company_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            StartMDI.log.writeToLog("Begin Company - Company_FormClosing");
            mdi.tbStatus1.Text = "";
            mdi.tbStatus3.Text = "";
            mdi.tbStatus2.Text = "";
            mdi.tbStatus4.Text = "";
            frmSettings.SelectedDate = picDate.Value;
            calenderButtons.Visible = false;
            spellsButtons.Visible = false;
            frmSettings.FormLocation = this.Location;
            frmSettings.FormSize = this.Size;

            frmSettings.Save();

            // This runs after the settings are saved, so a failing shift save here does not stop
            // the settings from being stored.
            AskToSaveSpells();

        }

       /// <summary>
       /// Rereads the selected shift's row by SpellId and shows its employee. This day handler has
       /// no resource branch, so a resource shift shows nothing here.
       /// </summary>
       private void dailyCalendar1_SpellIsSelected(object sender, clSpell sp)
       {
           try
           {
               StartMDI.log.writeToLog("Begin Company - dailyCalendar1_SpellIsSelected");
               string sql = "Select * from spells where spellId = @spellid";
               SqlConnection con = new SqlConnection((System.Configuration.ConfigurationManager.ConnectionStrings[1]).ToString());
               SqlCommand cmd = new SqlCommand(sql, con);
               cmd.Parameters.AddWithValue("@spellid", sp.Id);
               DataSet ds = new DataSet();
               SqlDataAdapter da = new SqlDataAdapter(cmd);
               // Fill opens and closes the closed connection itself and returns the number of
               // rows. If several rows come back, the last row's values are the ones kept.
               int i = da.Fill(ds, "Res");
               clSpell ts1 = new clSpell();
               int EmpId = 0;
               int ResId = 0;
               int ComId = 0;

               if (i > 0)
               {
                   foreach (DataRow a in ds.Tables[0].Rows)
                   {

                       // The casts expect non-null int and DateTime columns. A DBNull value throws
                       // InvalidCastException, which the catch below reports.
                       ts1.Id = (int)a["SpellId"];
                       ts1.FromTime = (DateTime)a["FromTime"];
                       ts1.ToTime = (DateTime)a["ToTime"];
                       EmpId = (int)a["EmpId"];
                       ResId = (int)a["ResId"];
                       ComId = (int)a["ComId"];
                   }

               }
               // EmpId stays 0 when no row was found or the shift has no employee, and then
               // nothing is shown.
               if (EmpId != 0)
               {
                   this.ucEmployee1.getEmployee(ComId, EmpId);
               }
           }
           catch (Exception ex)
           {
               StartMDI.log.writeToLog("Exception:" + ex.Message);
               MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) +
                   " " + System.Reflection.MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
           }
       }

        /// <summary>
        /// Week counterpart of the day handler: shows the employee if the row has one, otherwise
        /// its resource.
        /// </summary>
        private void weeklyCalendar1_SpellIsSelected(object sender, clSpell sp)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_SpellIsSelected");
                string sql = "Select * from spells where spellId = @spellid";
                SqlConnection con = new SqlConnection((System.Configuration.ConfigurationManager.ConnectionStrings[1]).ToString());
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Parameters.AddWithValue("@spellid", sp.Id);
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                int i = da.Fill(ds, "Res");
                clSpell ts1 = new clSpell();
                int EmpId = 0;
                int ResId = 0;
                int ComId = 0;

                if (i > 0)
                {
                    foreach (DataRow a in ds.Tables[0].Rows)
                    {

                        ts1.Id = (int)a["SpellId"];
                        ts1.FromTime = (DateTime)a["FromTime"];
                        ts1.ToTime = (DateTime)a["ToTime"];
                        EmpId = (int)a["EmpId"];
                        ResId = (int)a["ResId"];
                        ComId = (int)a["ComId"];
                    }

                }
                if (EmpId != 0)
                {
                    this.ucEmployee1.getEmployee(ComId, EmpId);
                }
                // The resource is shown only when the shift has no employee, so an employee always
                // takes precedence. The non-short-circuit & evaluates both int comparisons, which
                // has no side effects.
                if ((ResId != 0) & (EmpId == 0))
                {
                    this.ucResourses1.getResourse(ComId,ResId);
                }
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) +
                   " " + System.Reflection.MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Month counterpart: employee first, otherwise the resource, using the same row read by
        /// SpellId.
        /// </summary>
        private void monthlyCalendar1_SpellIsSelected(object sender, clSpell sp)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_SpellIsSelected");
                string sql = "Select * from spells where spellId = @spellid";
                SqlConnection con = new SqlConnection((System.Configuration.ConfigurationManager.ConnectionStrings[1]).ToString());
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Parameters.AddWithValue("@spellid", sp.Id);
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                int i = da.Fill(ds, "Res");
                clSpell ts1 = new clSpell();
                int EmpId = 0;
                int ResId = 0;
                int ComId = 0;

                if (i > 0)
                {
                    foreach (DataRow a in ds.Tables[0].Rows)
                    {

                        ts1.Id = (int)a["SpellId"];
                        ts1.FromTime = (DateTime)a["FromTime"];
                        ts1.ToTime = (DateTime)a["ToTime"];
                        EmpId = (int)a["EmpId"];
                        ResId = (int)a["ResId"];
                        ComId = (int)a["ComId"];
                    }

                }
                if (EmpId != 0)
                {
                    this.ucEmployee1.getEmployee(ComId, EmpId);
                }
                // As in the week handler, the resource is loaded only for shifts that have no
                // employee.
                if ((ResId != 0) & (EmpId == 0))
                {
                    this.ucResourses1.getResourse(ComId,ResId);
                }
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) +
                   " " + System.Reflection.MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves all pending changes before opening the NewSpells dialog. If the shift belongs to
        /// the saved calendar and was just added, it then already carries its database id. After
        /// the modal dialog closes, showNodeInfo refreshes the display.
        /// </summary>
        private void weeklyCalendar1_ChangeSpell(object sender, clSpell sp)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_ChangeSpell");
                this.btnSaveAllSpellsInCalender_Click(this, null);
                NewSpells fSpells = new NewSpells(sp);
                fSpells.ShowDialog();
                showNodeInfo();
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) +
                   " " + System.Reflection.MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }




    }

}
