/*
 * Draws one day as a 24-hour timeline and lets the user select, drag, copy, delete, comment on and
 * print the spells held in arSpell. WeeklyCalendar_Paint draws the hour scale, the day header and
 * optional normal-time shading, then bookedSpell lays overlapping spells out side by side and
 * stores each spell's Pos and Size. The mouse handlers hit-test against those stored rectangles,
 * so a spell can be picked only after it has been painted. A drag runs through mouse down, move
 * and up, which share objId, objType, diffX/diffY and isDraging. A left press takes an undo
 * snapshot and every release takes a redo snapshot, while printing repeats the layout inside the
 * page margins.
 */
using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
 
using se.alvotix.FreeManPlan.Communicator;
using se.alvotix.FreeManPlan.UserControls;
 
namespace se.alvotix.FreeManPlan
{
    public partial class DailyCalendar : UserControl
    {
        /// <summary>
        /// True between MyMouseDown and MyMouseUp; MyMouseMove draws the dashed rubber-band frame
        /// only while it is set.
        /// </summary>
        bool bHaveMouse;
        /// <summary>
        /// Source of localized texts; each getLngString call takes a numeric text id and
        /// StartMDI.settings.Language, so labels follow the language setting at the moment of the
        /// call.
        /// </summary>
        clCulture lang = new clCulture();
        /// <summary>
        /// Raised from the click branch of DailyCalendar_MouseUp for each non-deleted spell whose
        /// last painted rectangle contains the release point.
        /// </summary>
        public event SelectedSpellEvent SpellIsSelected;
        /// <summary>
        /// Raised by the Ändra and Kommentar menu items for a selected spell of type Event; the
        /// control opens no editor of its own.
        /// </summary>
        public event SelectedSpellEvent ChangeEvent;
        /// <summary>
        /// Raised by the Ändra and Kommentar menu items for a selected Normal spell.
        /// </summary>
        public event SelectedSpellEvent ChangeSpell;
        /// <summary>
        /// Raised by the Ändra menu item for a selected Rule spell.
        /// </summary>
        public event SelectedSpellEvent ChangeRepSpell;
        /// <summary>
        /// Raised by the Egenskaper menu item, and only for a Normal spell.
        /// </summary>
        public event SelectedSpellEvent ShowProperies;
        /// <summary>
        /// Raised with a null spell after the template dialog closes, whatever that dialog
        /// returned, so the host can reload the day.
        /// </summary>
        public event SelectedSpellEvent ReloadCalender;
        /// <summary>
        /// Raised once for every non-deleted spell on each paint and each print page, and after
        /// each drop or copy. The invocations here have no null check, so a handler has to be
        /// attached before the control first paints.
        /// </summary>
        public event EventHandler SpellIsChanged;
        /// <summary>
        /// Raised when a drag moves or copies a spell and when a Normal spell is deleted. Like
        /// SpellIsChanged, it is invoked without a null check.
        /// </summary>
        public event EventHandler isDirty;

        /// <summary>
        /// Signature shared by the spell events; sp is the spell concerned, or null for
        /// ReloadCalender.
        /// </summary>
        public delegate void SelectedSpellEvent(object sender, clSpell sp);
 
        /// <summary>
        /// The day's spells as clSpell objects. A spell that is deleted normally stays in the list
        /// with Status Deleted, and painting, hit-testing and every menu action skip it; a Normal
        /// spell that is still marked Added is removed outright instead.
        /// </summary>
        private System.Collections.ArrayList arSpell = new System.Collections.ArrayList();
        /// <summary>
        /// Copy of arSpell taken on each left mouse press by createUndoBackup; undo rebuilds
        /// arSpell from it. There is one level only, and undo does not clear it, so repeated undo
        /// restores the same state.
        /// </summary>
        private System.Collections.ArrayList undoArSpell = new System.Collections.ArrayList();
        /// <summary>
        /// Copy of arSpell taken after every mouse release by createRedoBackup. Example: dragging a
        /// spell from 09:00 to 10:00 leaves 09:00 in the undo copy and 10:00 here, so undo shows
        /// 09:00 and redo shows 10:00 again.
        /// </summary>
        private System.Collections.ArrayList redoArSpell = new System.Collections.ArrayList();
 
        /// <summary>
        /// The day shown. Paint uses its weekday for the header text and its week number for the
        /// top-left box, and drops take their date from it; the spells' own dates are never
        /// compared with it here.
        /// </summary>
        private DateTime activeDate;
        /// <summary>
        /// Filled through ref by the web delete of an Event; its err, msg and res fields decide
        /// which message is shown when that call fails.
        /// </summary>
        private result webresult = new result();
        private ManPlanType idType;
        /// <summary>
        /// TmpId of the selected spell, with 0 meaning nothing is selected. MouseDown sets it on a
        /// hit, hovering clears it, and the drag, paint and menu code compare spells against it.
        /// </summary>
        private int objId;
        /// <summary>
        /// FromTime of the spell last clicked, set in MouseUp. Rule spells are matched on it as
        /// well as on TmpId, so delete and comment act on the occurrence that was clicked.
        /// </summary>
        private DateTime objDate;
        /// <summary>
        /// SpellType of the spell picked in MouseDown. Drag and paint match on TmpId and this type
        /// together, so spells of different types that share a TmpId are kept apart.
        /// </summary>
        private SpellType objType;
        /// <summary>
        /// Last pointer position during a drag; paint subtracts diffX and diffY from it to place
        /// the moving frame.
        /// </summary>
        private PointF mousePoint = new PointF();
        
        private clSpell thisSpell = new clSpell();
        /// <summary>
        /// Used by getDateAndTimeFromPos to get the start of the active day.
        /// </summary>
        private ClCalendarHelper cal = new ClCalendarHelper();
        /// <summary>
        /// Set by MouseMove only for a Normal spell held with the left button. MouseUp reads it to
        /// choose between drop and click, then clears it.
        /// </summary>
        private bool isDraging;
        /// <summary>
        /// Set during paint for the spell being dragged and passed to drawSpellInfo, which then
        /// shows the time box in place of the spell text.
        /// </summary>
        private bool selectedObject;
        /// <summary>
        /// Stops a dialog from appearing twice within one pass over arSpell; the handlers that set
        /// it reset it to false after their loop.
        /// </summary>
        private bool alreadyAsktForDelete;
        /// <summary>
        /// Answer to the last Event delete question. It is read even when alreadyAsktForDelete
        /// skips the question, so further Event matches in the same pass reuse that answer.
        /// </summary>
        private DialogResult result;
        /// <summary>
        /// Pointer offset from the top-left of the picked spell, set in MouseDown. Example: a spell
        /// at (40, 138) clicked at (100, 150) gives 60 and 12, and the drop then puts the spell's
        /// top at pointer Y minus 12, so it does not jump to the pointer.
        /// </summary>
        private int diffX;
        private int diffY;
        /// <summary>
        /// Anchor and last corner of the rubber-band frame in client coordinates; ptLast.X of -1
        /// means no frame is on screen to erase.
        /// </summary>
        private Point ptOriginal = new Point();
        private Point ptLast = new Point();

        /// <summary>
        /// Stored only through the NormalSpellTime properties; drawSpellTime and printSpellTime
        /// parse StartMDI.settings.NormalSpellTimeFrom and NormalSpellTimeTo instead.
        /// </summary>
        private string normalSpellTimeFrom = "";
        private string normalSpellTimeTo = "";
        /// <summary>
        /// Read by Paint and PrintPage to decide whether the hours outside the normal time are
        /// shaded.
        /// </summary>
        private bool showNormalSpellTimeInCalendar;
        /// <summary>
        /// When false, hovering over a spell still builds the info text but the tooltip stays
        /// hidden.
        /// </summary>
        private bool showInfoBoxInCalender;

        public DailyCalendar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Load, and again from undo and redo after they rebuild the list, which reapplies
        /// the styles and the localized menu texts. It does not invalidate the control.
        /// </summary>
        private void DailyCalendar_Load(object sender, EventArgs e)
        {
            // Activates double buffering
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Has to run after InitializeComponent, which the constructor guarantees, because it
            // overwrites the menu texts the designer set.
            SetTextOnForm();
        }

        public bool ShowInfoBoxInCalender
        {
            get { return showInfoBoxInCalender; }
            set { showInfoBoxInCalender = value; }
        }
        public bool ShowNormalSpellTimeInCalendar
        {
            get { return showNormalSpellTimeInCalendar; }
            set { showNormalSpellTimeInCalendar = value; }
        }
        public string NormalSpellTimeTo
        {
            get { return normalSpellTimeTo; }
            set { normalSpellTimeTo = value; }
        }
        public string NormalSpellTimeFrom
        {
            get { return normalSpellTimeFrom; }
            set { normalSpellTimeFrom = value; }
        }
        /// <summary>
        /// Setting this from outside changes the selection: the next paint frames the spell with
        /// this TmpId in red when objType also matches.
        /// </summary>
        public int ObjId
        {
            get { return objId; }
            set { objId = value; }
        }
        /// <summary>
        /// Only stored here; nothing else in this class reads idType.
        /// </summary>
        public ManPlanType IdType
        {
            get { return idType; }
            set { idType = value; }
        }

        /// <summary>
        /// Returns and replaces the list itself, not a copy. Drops, copies, deletes, undo and redo
        /// change this instance, so a host holding the list sees the changes.
        /// </summary>
        public ArrayList Spell
        {
            get { return arSpell; }
            set { arSpell = value; }
        }

        /// <summary>
        /// Setting it does not repaint; callers follow it with fillCal or another invalidate.
        /// </summary>
        public DateTime ActiveDate
        {
            get { return activeDate; }
            set
            {
                activeDate = value;
            }
        }

        /// <summary>
        /// Starts a rubber-band selection. ptLast is set to -1 so that the first move draws without
        /// erasing anything first.
        /// </summary>
        public void MyMouseDown(object sender, MouseEventArgs e)
        {
            bHaveMouse = true;
            ptOriginal.X = e.X;
            ptOriginal.Y = e.Y;
            ptLast.X = -1;
            ptLast.Y = -1;
        }

        /// <summary>
        /// DrawReversibleFrame works in screen coordinates by inverting pixels, so both points go
        /// through PointToScreen, and drawing the same frame twice removes it. The two ifs
        /// normalize the corners: p1 (50, 80) and p2 (20, 30) give X 20, width 30, Y 30 and height
        /// 50 before the screen offset.
        /// </summary>
        private void MyDrawReversibleRectangle(Point p1, Point p2)
        {
            Rectangle rc = new Rectangle();
            p1 = this.PointToScreen(p1);
            p2 = this.PointToScreen(p2);
            if (p1.X < p2.X)
            {
                rc.X = p1.X;
                rc.Width = p2.X - p1.X;
            }
            else
            {
                rc.X = p2.X;
                rc.Width = p1.X - p2.X;
            }
            if (p1.Y < p2.Y)
            {
                rc.Y = p1.Y;
                rc.Height = p2.Y - p1.Y;
            }
            else
            {
                rc.Y = p2.Y;
                rc.Height = p1.Y - p2.Y;
            }
            ControlPaint.DrawReversibleFrame(rc, Color.Black, FrameStyle.Dashed);
        }

        /// <summary>
        /// Erases the last frame by drawing it again, then resets both points to -1.
        /// </summary>
        public void MyMouseUp(object sender, MouseEventArgs e)
        {
            bHaveMouse = false;
            if (ptLast.X != -1)
            {
                Point ptCurrent = new Point(e.X, e.Y);
                MyDrawReversibleRectangle(ptOriginal, ptLast);
            }
            ptLast.X = -1;
            ptLast.Y = -1;
            ptOriginal.X = -1;
            ptOriginal.Y = -1;
        }

        /// <summary>
        /// Each move first inverts the old frame back, then draws the new one from the anchor, so
        /// one frame at a time stays visible.
        /// </summary>
        public void MyMouseMove(object sender, MouseEventArgs e)
        {
            Point ptCurrent = new Point(e.X, e.Y);
            if (bHaveMouse)
            {
                if (ptLast.X != -1)
                {
                    MyDrawReversibleRectangle(ptOriginal, ptLast);
                }
                ptLast = ptCurrent;
                MyDrawReversibleRectangle(ptOriginal, ptCurrent);
            }
        }

        /// <summary>
        /// The drawing order matters: background, hour column, header, shading, week box, then
        /// spells, so later layers cover earlier ones.
        /// </summary>
        private void WeeklyCalendar_Paint(object sender, PaintEventArgs e)
        {

            LinearGradientBrush brushHeader = new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), Color.DarkGreen, Color.Red);
            Pen p1 = new Pen(Brushes.Black);
            e.Graphics.FillRectangle(brushHeader, this.ClientRectangle);

            // The hour column starts 40 px down, below the header row, and fills the rest of the
            // height. bookedSpell and getDateAndTimeFromPos use the same 40 px offset, so these
            // have to change together.
            Rectangle rcHour = new Rectangle(0, 40, this.ClientRectangle.Width, this.ClientRectangle.Height - 40);

            // Rita ut timme kolumn till vänster vid orange
            drawCalHour(e.Graphics, rcHour);

            // Ritar ut en vertikal linje 
            int rw = 40;
            int rh = 40;
            // The header starts to the right of the 40 px week box, and its width is then widened
            // to reach the right edge.
            Rectangle rc = new Rectangle(rw, 0, rw, rh);
            e.Graphics.DrawLine(p1, rc.X, 40, rc.X, this.Height);
            rc.Width = this.ClientRectangle.Width - rc.X;
            
            // Only the header text differs per weekday. Saturday and Sunday go through
            // drawWeekend, which draws the same box with red text.
            switch (activeDate.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    // Ritar ut håll dagar
                    drawCalHeaders(e.Graphics, ref rc, lang.getLngString(1034, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                   
                   
                    break;
                case DayOfWeek.Tuesday:
                    drawCalHeaders(e.Graphics, ref rc, lang.getLngString(1035, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    
                    break;
                case DayOfWeek.Wednesday:
                    drawCalHeaders(e.Graphics, ref rc, lang.getLngString(1036, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    
                    break;
                case DayOfWeek.Thursday:
                    drawCalHeaders(e.Graphics, ref rc, lang.getLngString(1037, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    
                    break;
                case DayOfWeek.Friday:
                    drawCalHeaders(e.Graphics, ref rc, lang.getLngString(1038, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    
                    break;
                case DayOfWeek.Saturday:
                    drawWeekend(e.Graphics, ref rc, lang.getLngString(1039, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    
                    break;
                case DayOfWeek.Sunday:
                    drawWeekend(e.Graphics, ref rc, lang.getLngString(1040, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    
                    break;
            }


                // The shading is drawn before the spells, so it lightens only the empty
                // background.
                if (ShowNormalSpellTimeInCalendar)
                {
                    drawSpellTime(e.Graphics);
                }
            
            // Ritar ut Vecko rektangel längst upp till vänster
            Rectangle rcWeek = new Rectangle(0, 0, rw, rh);
            // Week numbers use the invariant calendar with the FirstDay rule and Monday as the
            // first day, so week 1 is the week that contains 1 January even if only one of its
            // days lies in the new year. Example: with 1 January on a Sunday, that Sunday alone is
            // week 1 and the next Monday starts week 2.
            Calendar cc = CultureInfo.InvariantCulture.Calendar;
            drawCalHeaders(e.Graphics, ref rcWeek, "V." + cc.GetWeekOfYear(activeDate, CalendarWeekRule.FirstDay, DayOfWeek.Monday).ToString());
            
            // Spells are painted last so they sit above the shading.
            if (arSpell != null)
            {
                bookedSpell(e.Graphics, arSpell);
            }

        }

        /// <summary>
        /// The caption is centered horizontally in rc but vertically against rc.Height/2 alone,
        /// which assumes rc.Y is 0, as in both paint calls. The gradient also runs from y 0 to
        /// rc.Height. On return, rc has been moved 40 px to the right through ref.
        /// </summary>
        private void drawCalHeaders(Graphics g, ref Rectangle rc, string caption)
        {
                    LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(0, rc.Height), Color.DarkBlue, Color.White);
                    g.FillRectangle(brush, rc);
                    ControlPaint.DrawBorder(g, rc, Color.Black, ButtonBorderStyle.Solid);

                    SizeF sf = g.MeasureString(caption,this.Font);
                    g.DrawString(caption,this.Font, Brushes.Black, rc.X + (rc.Width - sf.Width) / 2, rc.Height / 2 - sf.Height / 2);
                   
                    rc.Offset(40, 0);
        }

        /// <summary>
        /// Same box and layout as drawCalHeaders, but with red text for Saturday and Sunday.
        /// </summary>
        private void drawWeekend(Graphics g, ref Rectangle rc, string caption)
        {
            LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(0, rc.Height), Color.DarkBlue, Color.White);
            g.FillRectangle(brush, rc);
            ControlPaint.DrawBorder(g, rc, Color.Black, ButtonBorderStyle.Solid);

            SizeF sf = g.MeasureString(caption,this.Font);
                    g.DrawString(caption, this.Font, Brushes.Red, rc.X + (rc.Width - sf.Width) / 2, rc.Height / 2 - sf.Height / 2);

                    rc.Offset(40, 0);
        }

        /// <summary>
        /// rci is one text line tall and as wide as the spell. It is placed 17 px below the top so
        /// the 16 px icons from drawIcon stay clear.
        /// </summary>
        private void drawSpellInfo(Graphics g, ref Rectangle rc, clSpell sp, bool isDraging, bool selectedObject)
        {
            SizeF sz = new SizeF(rc.Width, this.Font.Height);
            Rectangle rci;
            rci = new Rectangle(rc.Location, new Size((int)(sz.Width), (int)(sz.Height)));
            rci.Offset(0, 17);

            // While the selected spell is being dragged, a yellow box shows where it would land in
            // place of its text. The top and bottom edges of the moved rectangle are each turned
            // into a time by getDateAndTimeFromPos; only the first output of each call is shown
            // and the second is discarded.
            if (isDraging)
            {
                if (selectedObject)
                {
                    string s = "";
                    Point point1 = rc.Location;
                    point1 = new Point(point1.X, rc.Location.Y);
                    Point point2 = rc.Location;
                    point2 = new Point(point2.X, rc.Location.Y + rc.Height);
 
                    string fromTime = "";
                    string toTime = "";

                    string time = "";

                    getDateAndTimeFromPos(point1, ref fromTime, ref time);
                    getDateAndTimeFromPos(point2, ref toTime, ref time);
                    s = fromTime + "\n" + toTime;

                    // Set the size
                    SizeF sf1 = g.MeasureString(s, this.Font);
                    rci.Width = Convert.ToInt32(sf1.Width);
                    rci.Height = Convert.ToInt32(sf1.Height);
                    
                    g.FillRectangle(Brushes.LightYellow, rci);

                    g.DrawString(s, this.Font, Brushes.Black, rci);
                    ControlPaint.DrawBorder3D(g, rci, Border3DStyle.RaisedOuter);

                    return;
                }
            }

            string curStr;
                curStr = sp.FromTime.ToString("HH:mm") + "-";
                // Each block draws the line prepared before it and prepares the next, but only
                // while that line's bottom stays above the spell's bottom. The order is start time
                // with a dash, end time, name, customer, resource. Example: with a 13 px font, a
                // 60 px spell at y 100 has lines at 117 and 132 (bottoms 130 and 145); the third
                // would end at 160, which is not above 160, so only the two times show.
                if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height)
                {
                    g.DrawString(curStr, this.Font, Brushes.Black, rci);
                    curStr = sp.ToTime.ToString("HH:mm");
                    rci.Offset(0, (int)sz.Height + 2);
                }
                if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height)
                {
                    g.DrawString(curStr, this.Font, Brushes.Black, rci);
                    // Trim on a null name, customer or resource throws; bookedSpell's catch
                    // reports it and stops drawing the remaining spells.
                    curStr = sp.SpellName.Trim();
                    rci.Offset(0, (int)sz.Height + 2);
                }
                if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height)
                {
                    g.DrawString(curStr, this.Font, Brushes.Black, rci);
                    curStr = sp.Customer.Trim();
                    rci.Offset(0, (int)sz.Height + 2);
                }
                if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height)
                {
                    g.DrawString(curStr, this.Font, Brushes.Black, rci);
                    curStr = sp.ResourseName.Trim();
                    rci.Offset(0, (int)sz.Height + 2);
                }
                if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height)
                {
                    g.DrawString(curStr, this.Font, Brushes.Black, rci);
                }

        }

        /// <summary>
        /// The five icons are loaded from the current working directory on every call, once per
        /// spell per paint, and disposed at the end. If a file is missing, the Icon constructor
        /// throws and the caller's catch reports it.
        /// </summary>
        private void drawIcon(Graphics g, ref Rectangle rc, ManPlanType mp, SpellType spType, int resId, int empId)
        {
            string path = Environment.CurrentDirectory;
            Size mySize = new Size(16, 16);

            Icon icoRes = new Icon(path + "\\res.ico");
            Icon icoUser = new Icon(path + "\\User.ico");
            
            Icon icoRepeat = new Icon(path + "\\Repeat.ico");
            Icon icoBound = new Icon(path + "\\bound.ico");
            
            Icon icoEvent = new Icon(path + "\\Event.ico");

            // The first icon sits 1 px inside the top-left corner; a second icon is shifted 16 px
            // right and 1 px down.
            Rectangle rci = new Rectangle(rc.Location, mySize);
            rci.Offset(1, 1);
            // Company spells get the event icon with no size check. User spells get the user icon
            // plus the repeat icon for Rule and RegularRule, or the event icon for Event. Bound
            // gets the user and resource icons, Resource gets the resource icon, and ResourceGroup
            // or any other type gets none. A second icon needs the spell to be wider than 32 px.
            switch (mp)
            {
                case ManPlanType.Company:
                    g.DrawIcon(icoEvent, rci);
                    break;
                case ManPlanType.ManPlanUser:
                    if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height && rc.Width > mySize.Width)
                    {
                        g.DrawIcon(icoUser, rci);
                    }
                    if (spType == SpellType.Rule || spType == SpellType.RegularRule)
                    {
                        // Upprepning
                        if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height && rc.Width > mySize.Width * 2)
                        {
                            rci.Offset(16, 1);
                            g.DrawIcon(icoRepeat, rci);
                        }
                    }
                    else if (spType == SpellType.Event)
                    {
                    // Event kopplat spelpost
                        if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height && rc.Width > mySize.Width * 2)
                        {
                            rci.Offset(16, 1);
                            g.DrawIcon(icoEvent, rci);
                        }

                    }
                    break;
                case ManPlanType.Bound:
                    if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height && rc.Width > mySize.Width)
                    {
                        g.DrawIcon(icoUser, rci);
                    }
                    if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height && rc.Width > mySize.Width * 2)
                    {
                        rci.Offset(16, 1);
                        g.DrawIcon(icoRes, rci);
                    }

                    break;
                case ManPlanType.Resource:
                    if (rci.Location.Y + rci.Height < rc.Location.Y + rc.Height && rc.Width > mySize.Width)
                    {
                        g.DrawIcon(icoRes, rci);
                    }
                    break;
                case ManPlanType.ResourceGroup:
                    break;
                default:
                    break;
            }
            icoRes.Dispose(); icoUser.Dispose(); icoRepeat.Dispose(); icoBound.Dispose(); icoEvent.Dispose();
        }

        /// <summary>
        /// The gradient runs left to right, gray to white, over the whole area below the header.
        /// </summary>
        private void drawCalHour(Graphics g, Rectangle rcHour)
        {
            LinearGradientBrush brush = new LinearGradientBrush(new Point(0,0), new Point(rcHour.Width, 0), Color.Gray, Color.White);
            Pen p1 = new Pen(Brushes.Black);
            Pen p2 = new Pen(Brushes.White);

            g.FillRectangle(brush, rcHour);

            float f = rcHour.Y;
            // One hour is a 24th of the area. Example: a 514 px control leaves 474 px below the
            // header, so one hour is 19.75 px and the 09.00 line is at y 40 + 9 × 19.75 ≈ 217.75.
            float inc = ((float)rcHour.Height / 24f);
            // 25 passes draw the lines for 00.00 through 24.00; the last line is placed at
            // rcHour.Height + 40, the bottom edge, instead of the accumulated f. Labels are
            // zero-padded to two digits and written just below each line, 5 px from the left.
            for (int h = 0; h <= 24; h++ )
            {
                // Draw a line
                if (h == 24)
                {
                    g.DrawLine(p1, 0, rcHour.Height+40, rcHour.Width, rcHour.Height+40);
                }
                else
                {
                    g.DrawLine(p1, 0, f, rcHour.Width, f);
                }

                SizeF sz = g.MeasureString(h.ToString() + ".00", this.Font);
                if (h < 10)
                {
                    g.DrawString("0"+h.ToString() + ".00", this.Font, p2.Brush, 5, f);
                }
                else
                {
                    g.DrawString(h.ToString() +".00", this.Font, p2.Brush, 5, f);
                }
                f += inc;
            }
        }

        /// <summary>
        /// Ritar ut helger
        /// </summary>
        private void drawWeekend(Graphics g, Rectangle rc)
        {
            int rw = rc.Width / 2;
            int rh = 40;

            Rectangle rcs = new Rectangle(rw * 6, rh, rc.Width - rw * 6, rc.Height - rh);
            g.FillRectangle(new SolidBrush(Color.FromArgb(40, 255,128,0)),rcs);
        }
 
        /// <summary>
        /// Ritar ut tid för normalspelid
        /// </summary>
        private void drawSpellTime(Graphics g)
        {
            // yInc is pixels per minute of the day below the 40 px header. Spells use the same
            // scale, so the shading and the spells line up.
            int rw = Width / 8; // Antal rader
            int rh = 40; // Bredden i pixlar som inte ska färgas
            float yInc = (ClientRectangle.Height - rh) / 1440.0f; // Hur blir det i pixlar på varje minut?

            // Från tid
            int fromHour = 0;
            int fromMin = 0;

            // Till tid
            int toHour = 0;
            int toMin = 0;
            int index;

            // Each setting is split at its first colon into hour and minute, and an empty setting
            // keeps 0. A value without a colon makes Substring throw, and this method has no
            // catch.
            if (StartMDI.settings.NormalSpellTimeFrom != "")
            {
                index = StartMDI.settings.NormalSpellTimeFrom.IndexOf(":");
                fromHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(0, index));
                fromMin = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(index + 1, StartMDI.settings.NormalSpellTimeFrom.Length - index - 1));
            }
            if (StartMDI.settings.NormalSpellTimeTo != "")
            {
                index = StartMDI.settings.NormalSpellTimeTo.IndexOf(":");
                toHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(0, index));
                toMin = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(index + 1, StartMDI.settings.NormalSpellTimeTo.Length - index - 1));
            }

            // Example at height 514: yInc = 474 / 1440 ≈ 0.329, so 07:00 (420 minutes) gives topY
            // ≈ 138 and 16:00 (960 minutes) gives bottomY = 316.
            int topY = Convert.ToInt32(yInc * (fromHour * 60 + fromMin));
            int bottomY = Convert.ToInt32(yInc * (toHour * 60 + toMin));

            // Half-transparent white covers the band from the header to the start time and
            // everything from the end time down. The second rectangle is a full client height
            // tall, and the part below the control is clipped.
            Rectangle rc = new Rectangle(0, rh, this.ClientRectangle.Width, topY );
            g.FillRectangle(new SolidBrush(Color.FromArgb(125, 255,255,255)),rc);

            Rectangle rc2 = new Rectangle(0, bottomY + rh, this.ClientRectangle.Width, this.ClientRectangle.Height );
            g.FillRectangle(new SolidBrush(Color.FromArgb(125, 255, 255, 255)), rc2);

        }

        /// <summary>
        /// Each spell's place comes from a second pass over all non-deleted spells, itself
        /// included. A pair counts as overlapping when the first starts or ends strictly inside the
        /// other, when it starts before the other and ends after the other's start, or when the two
        /// share a start or an end. A spell therefore always overlaps itself.
        /// </summary>
        private void bookedSpell(Graphics g, ArrayList spell)
        {
            try
            {
                int rh = 40; // Bredden i pixlar som inte ska färgas
                int rw = Convert.ToInt32(this.ClientRectangle.Width - 40);
                int cal_num_of_spell = 0;
                int cal_pos_x, cal_pos_y;
                int cal_num_of_concurrent_spell = 0;
                int cal_real_num_of_concurrent_spell = 0;
                clSpell elem;
                bool SpellsAreConcurrent = false;

                foreach(clSpell mySpell in spell)
                {
                    elem = mySpell;
                    if (elem.Status != SpellStatus.Deleted)
                    {
                        cal_num_of_spell++;
                        cal_real_num_of_concurrent_spell = 0;
                        cal_pos_x = -1;
                        cal_num_of_concurrent_spell = 0;
                        
                        foreach(clSpell elem2 in spell)
                        {
                            if (elem2.Status != SpellStatus.Deleted)
                            {
                                SpellsAreConcurrent = false;
                                cal_real_num_of_concurrent_spell++;
                        
                                if (elem.FromTime > elem2.FromTime && elem.FromTime < elem2.ToTime)
                                {
                                    SpellsAreConcurrent = true;
                                }
                                if (elem.ToTime < elem2.ToTime && elem.ToTime > elem2.FromTime)
                                {
                                    SpellsAreConcurrent = true;
                                }
                                if (elem.FromTime < elem2.FromTime && elem.ToTime > elem2.FromTime)
                                {
                                    SpellsAreConcurrent = true;
                                }
                                if (elem.FromTime == elem2.FromTime || elem.ToTime == elem2.ToTime)
                                {
                                    SpellsAreConcurrent = true;
                                }
                            
                                if (SpellsAreConcurrent)
                                {
                                    // cal_pos_x ends as the number of overlapping spells minus one
                                    // and decides the column width. cal_num_of_concurrent_spell
                                    // counts only overlapping spells earlier in the list and is
                                    // the column index: cal_real_num_of_concurrent_spell is
                                    // elem2's position and cal_num_of_spell is elem's, both
                                    // counting non-deleted spells from 1.
                                    cal_pos_x++;
                                    if (cal_real_num_of_concurrent_spell < cal_num_of_spell)
                                    {
                                            cal_num_of_concurrent_spell++;
                                    }
                                }
                            }
                        }

                        float yInc = (this.ClientRectangle.Height - rh) / 1440.0f;
                        // The vertical position uses only the hour and minute of FromTime, so the
                        // date is ignored. The height is the full duration, so a spell that
                        // crosses midnight reaches below the day.
                        cal_pos_y = (Convert.ToInt32(yInc * (elem.FromTime.Hour * 60 + elem.FromTime.Minute)) + rh);
                        TimeSpan ts = elem.ToTime.Subtract(elem.FromTime);

                        int bInc = Convert.ToInt32(yInc * (elem.ToTime.Hour * 60 + elem.ToTime.Minute));
                        Rectangle rc;
                        if (cal_pos_x == 0)
                        {
                            rc = new Rectangle(40, cal_pos_y, rw, Convert.ToInt32(ts.TotalMinutes * yInc));
                            // The Pos and Size stored here are what the mouse handlers hit-test
                            // against until the next paint.
                            elem.Pos = new Point(40, cal_pos_y);
                            elem.Size = new SizeF(rw, Convert.ToInt32(ts.TotalMinutes * yInc));
                        }
                        else
                        {
                            // Example: A 08:00–10:00 is listed before B 09:00–11:00. A overlaps
                            // itself and B, so cal_pos_x is 1, and no overlapping spell comes
                            // earlier, so A is in column 0. B overlaps A, which is earlier, and
                            // itself, so B is in column 1. Both get width rw / 2, with A at x 40
                            // and B at 40 + rw / 2.
                            int width = rw / (cal_pos_x + 1);
                            rc = new Rectangle(40 + width * cal_num_of_concurrent_spell, cal_pos_y, width, Convert.ToInt32(ts.TotalMinutes * yInc));
                            elem.Pos = new Point(40 + width * cal_num_of_concurrent_spell, cal_pos_y);
                            elem.Size = new SizeF(width, Convert.ToInt32(ts.TotalMinutes * yInc));
                        }
                        // The fill is drawn at the laid-out slot before rc is moved, so during a
                        // drag the colored block stays put and only the red frame and the time box
                        // follow the pointer.
                        g.FillRectangle(new SolidBrush(elem.BgColor), rc);

                        // Have mouse down over spell
                        if (elem.TmpId == objId && elem.SpellType == objType)
                        {
                            // The selected spell gets a red frame and no text. Only while it is
                            // being dragged is the frame moved to the pointer minus the grab
                            // offset, with the time box inside it.
                            if (objId != 0)
                            {
                                if (isDraging)
                                {
                                    rc.X = Convert.ToInt32(mousePoint.X) - diffX;
                                    rc.Y = Convert.ToInt32(mousePoint.Y) - diffY;
                                    selectedObject = true;

                                    drawSpellInfo(g, ref rc, elem, isDraging, selectedObject);

                                }
                                ControlPaint.DrawBorder(g, rc, Color.Red, ButtonBorderStyle.Solid);
                            }

                        }
                        else
                        {
                            selectedObject = false;
                            ControlPaint.DrawBorder3D(g, rc, Border3DStyle.RaisedOuter);
                            drawSpellInfo(g, ref rc, elem, isDraging, selectedObject);

                        }
                        drawIcon(g, ref rc, elem.MpType, elem.SpellType, elem.ResId, elem.EmpId);
                       // Raised once per drawn spell on every paint, so its handlers run as part
                       // of painting.
                       SpellIsChanged(this, null);
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception ends the loop, so later spells in the list are not drawn on this
                // paint, and the message box is shown from inside the paint handler.
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " DailyCalender - bookedSpell", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// Only requests a repaint; layout, Pos and Size are recomputed then.
        /// </summary>
        public void fillCal()
        {
            this.Invalidate();
        }

        private void DailyCalendar_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left press takes the undo snapshot, before anything changes; a right
                // press leaves the previous snapshot in place.
                if (e.Button == MouseButtons.Left)
                {
                    createUndoBackup();
                }
                // Hit-testing uses the rectangles from the last paint. objId is reset before each
                // non-deleted spell is tested, so a miss leaves 0, while the first hit in list
                // order wins and returns at once without invalidating.
                foreach (clSpell spell in arSpell)
                {
                    if (spell.Status != SpellStatus.Deleted)
                    {
                        objId = 0;
                        RectangleF rc = new RectangleF(spell.Pos, spell.Size);
                        if (rc.Contains(e.Location))
                        {
                            diffX = Convert.ToInt32(e.X) - Convert.ToInt32(spell.Pos.X);
                            diffY = Convert.ToInt32(e.Y) - Convert.ToInt32(spell.Pos.Y);
                            objId = spell.TmpId;
                            objType = spell.SpellType;
                            return;
                        }
                    }
                }
                this.Invalidate();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, lang.getLngString(1144, StartMDI.settings.Language) + " DailyCalender - WeeklyCalendar_MouseDown", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        private void DailyCalendar_MouseUp(object sender, MouseEventArgs e)
        {
            string strFrom, strTo;
            //Let's drop the spell!
            try
            {
                ucEmployee emp = new ucEmployee();
                ucResourses res = new ucResourses();

                // isDraging is set only by MouseMove for a Normal spell, so a press and release
                // without movement, or on another type, goes to the click branch.
                if (isDraging)
                {
                    foreach (clSpell spell in arSpell)
                    {
                        if (spell.Status != SpellStatus.Deleted)
                        {
                            if (objId == spell.TmpId && objType == spell.SpellType)
                            {
                                strFrom = "";
                                strTo = "";
                                TimeSpan ts = new TimeSpan();
                                ts = spell.ToTime - spell.FromTime;

                                Point p = new Point();
                                // The new top-left corner is the pointer minus the grab offset,
                                // and only its Y decides the new start; the original duration is
                                // then added, so the length is kept. Example: a 09:00–10:30 spell
                                // dropped at a start of 13:15 becomes 13:15–14:45.
                                p.X = e.Location.X - diffX;
                                p.Y = e.Location.Y - diffY;

                                getDateAndTimeFromPos(p, ref strFrom, ref strTo);
                                // Only Ctrl alone copies; with Ctrl plus another modifier,
                                // ModifierKeys differs from Keys.Control and the spell is moved
                                // instead.
                                if (ModifierKeys == Keys.Control)
                                {
                                    clSpell copySpell = new clSpell();
                                    // The copy's TmpId is one above the highest in the list,
                                    // deleted spells included, so 1, 2 and 5 give 6 and it matches
                                    // no existing TmpId. Its Id comes from clSpell.getNextSpellId.
                                    copySpell.TmpId = arSpell.Cast<clSpell>().Max(other => other.TmpId) + 1;
                                    copySpell.Id = clSpell.getNextSpellId();
                                    copySpell.Pos = e.Location;
                                    copySpell.FromTime = Convert.ToDateTime(strFrom);
                                    copySpell.ToTime = Convert.ToDateTime(strFrom);
                                    copySpell.ToTime = copySpell.ToTime.Add(ts);
                                    copySpell.Size = spell.Size;
                                    copySpell.BgColor = spell.BgColor;
                                    copySpell.Status = SpellStatus.Added;
                                    copySpell.SpellName = spell.SpellName;
                                    copySpell.ResourseName = spell.ResourseName;
                                    copySpell.Customer = spell.Customer;
                                    copySpell.Comment = spell.Comment;
                                    copySpell.ComId = spell.ComId;
                                    copySpell.ResId = spell.ResId;
                                    copySpell.EmpId = spell.EmpId;
                                    copySpell.CustId = spell.CustId;
                                    copySpell.Break1FromTime = spell.Break1FromTime;
                                    copySpell.Break2FromTime = spell.Break2FromTime;
                                    copySpell.Break3FromTime = spell.Break3FromTime;
                                    copySpell.Break4FromTime = spell.Break4FromTime;
                                    copySpell.Break1ToTime = spell.Break1ToTime;
                                    copySpell.Break2ToTime = spell.Break2ToTime;
                                    copySpell.Break3ToTime = spell.Break3ToTime;
                                    copySpell.Break4ToTime = spell.Break4ToTime;
                                    copySpell.SpellType = spell.SpellType;
                                    copySpell.MpType = spell.MpType;
                                    // The break right after Add matters, because the ArrayList
                                    // enumerator throws if the loop continues after the list has
                                    // changed.
                                    arSpell.Add(copySpell);
                                    int i = arSpell.Count;

                                    isDirty(this, null);
                                    SpellIsChanged(this, null);
                                    break;
                                }
                                else
                                {
                                    // Pos holds the pointer only until the next paint lays the
                                    // spell out again. An Added spell keeps that status, and any
                                    // other status becomes Updated.
                                    spell.Pos = e.Location;
                                    spell.FromTime = Convert.ToDateTime(strFrom);
                                    spell.ToTime = Convert.ToDateTime(strFrom);
                                    spell.ToTime = spell.ToTime.Add(ts);
                                    if (spell.Status != SpellStatus.Added)
                                    {
                                        spell.Status = SpellStatus.Updated;
                                    }
                                    isDirty(this, null);
                                    SpellIsChanged(this, null);
                                }

                            }
                        }
                    }
                }
                else
                {
                    
                    // Click without a drag: every non-deleted spell under the pointer is selected
                    // in turn and raises SpellIsSelected, so with overlapping rectangles the last
                    // one keeps objId. objType is not updated here and keeps the value set in
                    // MouseDown.
                    bool objFound = false;

                    foreach (clSpell mySpell in arSpell)
                    {
                        if (mySpell.Status != SpellStatus.Deleted)
                        {
                            RectangleF rc = new RectangleF(mySpell.Pos, mySpell.Size);
                            // We did find an object
                            if (rc.Contains(e.Location))
                            {
                                objFound = true;
                                objId = mySpell.TmpId;
                                objDate = mySpell.FromTime;

                                // Show our selected calender spell
                                if (e.Button == MouseButtons.Right)
                                {
                                    // A right click on a spell opens the spell menu at the
                                    // pointer, converted to screen coordinates.
                                    contextMenuStrip1.Visible = true;
                                    Point cpt = this.PointToScreen(e.Location);
                                    contextMenuStrip1.Show(cpt);
                                }
                                isDraging = false;
                                SpellIsSelected(this, mySpell);
                            }
                        }
                    }

                    // A right click on empty space opens the day menu with the print, preview and
                    // template items.
                    if (!objFound && e.Button == MouseButtons.Right)
                    {
                        contextMenuStrip2.Visible = true;
                        Point cpt = this.PointToScreen(e.Location);
                        contextMenuStrip2.Show(cpt);
                    }

                }
                // Both branches end by clearing the drag, repainting and taking the redo snapshot,
                // so the redo copy holds the state after every release, plain clicks included.
                isDraging = false;
                this.Invalidate();
                createRedoBackup();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, lang.getLngString(1144, StartMDI.settings.Language) + "  WeeklyCalendar - WeeklyCalendar_MouseUp", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        private void DailyCalendar_MouseMove(object sender, MouseEventArgs e)
        {
            string s = "";

            try
            {
                // With the left button held on a picked spell, only Normal spells start a drag.
                // Rule and Event spells show a localized OK message instead and never set
                // isDraging.
                if (e.Button == MouseButtons.Left)
                {
                    if (objId != 0)
                    {
                        foreach (clSpell spell in arSpell)
                        {
                            if (spell.Status != SpellStatus.Deleted && spell.TmpId == objId && spell.SpellType == objType)
                            {
                                this.Cursor = Cursors.SizeAll;
                                if (spell.SpellType == SpellType.Normal)
                                {
                                    isDraging = true;
                                    spell.Pos = e.Location;
                                    // mousePoint is what paint uses for the moving frame; Pos is
                                    // overwritten by that same paint.
                                    mousePoint = e.Location;
                                }
                                else if (spell.SpellType == SpellType.Rule)
                                {
                                    if (!alreadyAsktForDelete)
                                    {
                                        string msg = lang.getLngString(1161, StartMDI.settings.Language);
                                        string head = lang.getLngString(1162, StartMDI.settings.Language);
                                        MessageBoxButtons btn = MessageBoxButtons.OK;
                                        this.result = MessageBox.Show(msg, head, btn);
                                        alreadyAsktForDelete = true;
                                    }
                                }
                                else if (spell.SpellType == SpellType.Event)
                                {
                                    if (!alreadyAsktForDelete)
                                    {
                                        string msg = lang.getLngString(1319, StartMDI.settings.Language);
                                        string head = lang.getLngString(1162, StartMDI.settings.Language);
                                        MessageBoxButtons btn = MessageBoxButtons.OK;
                                        this.result = MessageBox.Show(msg, head, btn);
                                        alreadyAsktForDelete = true;
                                    }
                                }
                            }
                        }
                        // Cleared after each move event, so the guard only stops a second box
                        // within one pass over the list.
                        alreadyAsktForDelete = false;
                    }
                }
                else
                {
                    // Without the left button the move is a hover. The first non-deleted spell
                    // under the pointer gives the hand cursor and the tooltip text, and the loop
                    // stops there.
                    bool show = false;
                    foreach (clSpell spell in arSpell)
                    {
                        if (spell.Status != SpellStatus.Deleted)
                        {
                            // Hovering clears objId, so a selection made by a click lasts only
                            // until the pointer moves over the control again, but not while the
                            // spell's menu is open (Mono sends a move after the click).
                            if (!contextMenuStrip1.Visible) objId = 0;
                            RectangleF rc = new RectangleF(spell.Pos, spell.Size);
                            if (rc.Contains(e.Location))
                            {
                                this.Cursor = Cursors.Hand;
                                // The tooltip lines are name, start date and time, end date and
                                // time, resource, customer and comment. Every label except "kl:"
                                // and "Info:" comes from the localized string table.
                                s = lang.getLngString(1070, StartMDI.settings.Language) + ":" + spell.SpellName.Trim() + "\n";
                                s = s + lang.getLngString(1006, StartMDI.settings.Language) + ":" + spell.FromTime.ToString("yy-MM-dd").Trim() + "\n";
                                s = s + "kl: " + spell.FromTime.ToString("HH:mm") + "\n\n";
                                s = s + lang.getLngString(1007, StartMDI.settings.Language) + ":" + spell.ToTime.ToString("yy-MM-dd").Trim() + "\n";
                                s = s + "kl: " + spell.ToTime.ToString("HH:mm") + "\n\n";
                                s = s + lang.getLngString(1129, StartMDI.settings.Language) + ":" + spell.ResourseName.ToString().Trim() + "\n";
                                s = s + lang.getLngString(1128, StartMDI.settings.Language) + ":" + spell.Customer.ToString().Trim() + "\n";
                                s = s + "Info:" + spell.Comment.ToString().Trim() + "\n";
                                show = true;
                                break;

                            }
                            else
                            {
                                // A miss sets the default cursor and moves on; a later hit
                                // replaces it with the hand.
                                this.Cursor = Cursors.Default;
                                continue;
                            }
                        }
                        else
                        {
                            show = false;
                        }
                    }

                    // With no hit, the tooltip is deactivated and its text cleared, so it goes
                    // away as soon as the pointer leaves all spells.
                    if (show)
                    {
                        if (showInfoBoxInCalender)
                        {
                            toolTip2.Show(s, this);
                            toolTip2.Active = true;
                        }
                    }
                    else
                    {
                        toolTip2.Active = false;
                        toolTip2.SetToolTip(this, "");
                    }
                }
                // Every move repaints the whole control, which is what moves the drag frame;
                // double buffering is enabled both in the designer and in Load.
                this.Invalidate();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, lang.getLngString(1144, StartMDI.settings.Language) + "  DailyCalendar - DailyCalendar_MouseMove", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DailyCalendar_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        private void CalenderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // i tracks the list index of the current spell, deleted ones included, so RemoveAt(i)
            // removes the spell being looked at.
            int i = 0;
            try
            {
                foreach (clSpell spell in arSpell)
                {
                    if (spell.Status != SpellStatus.Deleted)
                    {
                        // A Normal spell that is Updated or Unchanged is only marked Deleted and
                        // stays in the list. Any other, such as Added, is removed, and the loop
                        // ends at once because the enumerator would throw after the removal.
                        if (objId == spell.TmpId && spell.SpellType == SpellType.Normal)
                        {
                            isDirty(this, null);
                            // NewDate inte påverkat databasen, ta bort objektet från arrayen
                            if (spell.Status == SpellStatus.Updated || spell.Status == SpellStatus.Unchanged)
                            {
                                spell.Status = SpellStatus.Deleted;
                            }
                            else
                            {
                                arSpell.RemoveAt(i);
                                break;
                            }

                        }
                        else if (objId == spell.TmpId && spell.SpellType == SpellType.Rule && spell.FromTime == objDate)
                        {
                            if (!alreadyAsktForDelete)
                            {
                                dlgDeleteSpell dlgDel = new dlgDeleteSpell();
                                DialogResult dlgRes = dlgDel.ShowDialog();
                                if (dlgRes == DialogResult.OK)
                                {
                                    clRepSpell myDel = new clRepSpell();
                                    if (dlgDel.rbDelAll.Checked)
                                    {
                                        myDel.delRepSpell(spell.Id);
                                        // Ta bort alla calender spell från arrayen
                                        foreach (clSpell s2 in arSpell)
                                        {
                                            if (spell.Id == s2.Id && s2.SpellType == SpellType.Rule)
                                            {
                                                s2.Status = SpellStatus.Deleted;
                                            }
                                        }
                                    }
                                    else if (dlgDel.rbDelRuleFromThisDate.Checked)
                                    {
                                        myDel.endRepSpellFromThisDay(spell);
                                        // Ta bort alla calender spell från arrayen
                                        foreach (clSpell s2 in arSpell)
                                        {
                                            if (spell.Id == s2.Id && s2.SpellType == SpellType.Rule && s2.FromTime >= spell.FromTime)
                                            {
                                                s2.Status = SpellStatus.Deleted;
                                            }
                                        }
                                    }
                                    else if (dlgDel.rbDelForThisDay.Checked)
                                    {
                                        myDel.delRepSpellForThisDay(spell);
                                        spell.Status = SpellStatus.Deleted;
                                    }
                                }
                                dlgDel.closeDialog();
                                // Set even after a cancel, so no second dialog appears in this
                                // pass.
                                alreadyAsktForDelete = true;
                            }

                        }
                        else if (objId == spell.TmpId && spell.SpellType == SpellType.Event)
                        {
                            // Event spells of a ManPlanUser are not deleted here: a message is
                            // shown, and the handler returns without repainting.
                            if (spell.MpType == ManPlanType.ManPlanUser)
                            {
                            
                            MessageBox.Show(lang.getLngString(1318, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                            }
                        
                            if (!alreadyAsktForDelete)
                            {
                                string msg = lang.getLngString(1285, StartMDI.settings.Language);
                                string head = lang.getLngString(1116, StartMDI.settings.Language);
                                MessageBoxButtons btn = MessageBoxButtons.YesNo;
                                this.result = MessageBox.Show(msg, head, btn);
                                alreadyAsktForDelete = true;
                            }

                            // After a Yes, the local delete and the Deleted mark follow even when
                            // the web delete fails. The failure only adds a message, taken from
                            // webresult.msg for an exception or from the string table by
                            // webresult.res otherwise.
                            if (result == DialogResult.Yes)
                            {
                                clEvent ev = new clEvent();
                                // Måste raderas hos web-metod
                                Messages msg = new Messages();
                                bool Res = msg.delEvent(spell.ComId, spell.Id, ref webresult);
                                if (!Res)
                                {
                                    if (webresult.err == ErrorType.Exception)
                                    {
                                        MessageBox.Show(webresult.msg, lang.getLngString(1144, StartMDI.settings.Language) + " btnAddNeed_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                    }
                                    else
                                    {
                                        MessageBox.Show(lang.getLngString(webresult.res, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                                ev.delEvent(spell.Id);
                                spell.Status = SpellStatus.Deleted;
                            }
                        }
                    }
                    i += 1;
                }
                // Reset so the next menu click asks again.
                alreadyAsktForDelete = false;
                this.Invalidate();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, lang.getLngString(1144, StartMDI.settings.Language) + " DailyCalender - CalenderToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }
        /// <summary>
        /// Turns a point into a start time. Y minus the 40 px header, divided by pixels per minute,
        /// gives minutes since midnight. Example at height 514: y = 228 gives 188 / 0.329 ≈ 571.3
        /// minutes, so hour 9 and minute 31, or 09:30 with snapping. A time that snaps or falls
        /// past 23:59 goes on into the next day.
        /// </summary>
        private void getDateAndTimeFromPos(Point e, ref string strfrom, ref string strto)
        {
            try
            {
                // Create an empty TimeSpan
                TimeSpan ts = new TimeSpan();

                DateTime dtToday = System.DateTime.Now;
                DateTime dtWeekNow = System.DateTime.Now;
                DateTime dtWeekStart = new DateTime();
                DateTime dtWeekEnd = new DateTime();

                // The date written into both strings is the day shown, activeDate.
                cal.getDatesInDay(activeDate, ref dtWeekStart, ref dtWeekEnd);
                
                // cW is the 40 px header height. The scale uses Height of the whole control, while
                // bookedSpell uses ClientRectangle.Height; the two match when the control has no
                // border.
                int cH = this.Width;
                int cW = 40;
                float yInc = (this.Height - cW) / 1440.0f;

                Point nPoint = new Point(e.X, e.Y);
                Point cPoint = nPoint;


                // New time
                int newDay = Convert.ToInt32(dtWeekStart.Day);
                // Y minus the header, divided by the per-minute scale, gives minutes since
                // midnight, which are split into hour and minute by truncation.
                int newHour = Convert.ToInt32(Math.Truncate((double)((cPoint.Y - cW) / (yInc) / 60))); ;

                // ts is an empty TimeSpan, so the end hour starts equal to the start hour and the
                // end minute is 0. The callers in this file read only the start string.
                int newToHour = newHour + Convert.ToInt32(ts.Hours);

                int newMin = Convert.ToInt32(Math.Truncate((cPoint.Y - cW) / (yInc) % 60));
                int newToMin = Convert.ToInt32(ts.Minutes);

                // Snapping moves the minute to the nearest quarter: 0–7 to :00, 8–22 to :15, 23–37
                // to :30, 38–51 to :45, and 52–59 to :00 of the next hour, so 13:55 becomes 14:00
                // and 13:40 becomes 13:45. The ifs run in order, and a minute already set to 0, 15
                // or 30 matches none of the later ranges.
                if (StartMDI.settings.SnapToGrid)
                {
                    // 15 minuters steg
                    if (newMin >= 52 || newMin <= 7)
                    {
                        if (newMin >= 52)
                        {
                            newHour = newHour + 1;
                            newToHour = newHour + 2;
                        }
                        newMin = 0;
                    }
                    if (newMin > 7 && newMin <= 22)
                    {
                        newMin = 15;
                    }
                    if (newMin > 22 && newMin <= 37)
                    {
                        newMin = 30;
                    }
                    if (newMin > 37 && newMin <= 51)
                    {
                        newMin = 45;
                    }
                }

                // newDay is used only as an offset from dtWeekStart.Day when the date is built, so
                // AddDays handles month and year ends: reaching 24:00 on the 31st gives newDay 32
                // and the 1st of the next month.
                if (newHour >= 24)
                {
                    newDay = newDay + 1;
                    newHour = newHour - 24;
                }
                if (newHour < 0)
                {
                    newDay = newDay - 1;
                    newHour = newHour + 24;
                }

                // Formatera från tid
                string txtHour = "";
                string txtMin = "";
                // Hours and minutes are zero-padded to two digits because the result is read back
                // later with Convert.ToDateTime.
                if (newHour < 10)
                {
                    txtHour = "0" + newHour.ToString();
                }
                else
                {
                    txtHour = newHour.ToString();
                }
                if (newMin < 10)
                {
                    txtMin = "0" + newMin.ToString();
                }
                else
                {
                    txtMin = newMin.ToString();
                }

                // Formatera tot tid
                string txtToHour = "";
                string txtToMin = "";
                if (newToHour < 10)
                {
                    txtToHour = "0" + newToHour.ToString();
                }
                else
                {
                    txtToHour = newToHour.ToString();
                }
                if (newMin < 10)
                {
                    txtToMin = "0" + newToMin.ToString();
                }
                else
                {
                    txtToMin = newToMin.ToString();
                }


                // Create the string variables
                String fromDay, toDay;
                // The start string has the form "yyyy-MM-dd HH:mm" and is turned back into a
                // DateTime by Convert.ToDateTime in MouseUp, which parses with the current
                // culture.
                fromDay = dtWeekStart.AddDays(newDay - dtWeekStart.Day).ToString("yyyy-MM-dd") + " " + txtHour + ":" + txtMin;
                toDay = dtWeekStart.ToString("yyyy-MM-dd") + " " + txtToHour + ":" + txtToMin;

                strfrom = fromDay;
                strto = toDay;
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.Message, lang.getLngString(1144, StartMDI.settings.Language) + " DailyCalendar - getDateAndTimeFromPos", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        private void ändraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Visa egenskaper till selected spell
            foreach (clSpell spell in arSpell)
            {
                if (spell.Status != SpellStatus.Deleted)
                {
                    // The first non-deleted spell with the selected TmpId decides the event by its
                    // type; for a RegularRule or any other type, nothing is raised.
                    if (objId == spell.TmpId && spell.SpellType == SpellType.Normal)
                    {
                        ChangeSpell(this, spell);
                        break;
                    }
                    else if (objId == spell.TmpId && spell.SpellType == SpellType.Rule)
                    {
                        ChangeRepSpell(this, spell);
                        break;
                    }
                    else if (objId == spell.TmpId && spell.SpellType == SpellType.Event)
                    {
                        ChangeEvent(this, spell);
                        break;

                    }
                }
            }
            this.Invalidate();
        }

        private void egenskaperToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Visa egenskaper till selected spell
            foreach (clSpell spell in arSpell)
            {
                // Only Normal spells have properties here; for other types nothing happens.
                if (spell.Status != SpellStatus.Deleted && objId == spell.TmpId && spell.SpellType == SpellType.Normal)
                {
                    ShowProperies(this, spell);
                    break;
                }
            }
            this.Invalidate();
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The calendar takes the upper half of the page's margin bounds, and the lower half
            // receives the text list from printBookedSpell.
            Rectangle rc = e.MarginBounds;
            rc.Height = rc.Height / 2;

            LinearGradientBrush brushHeader = new LinearGradientBrush(new Point(e.MarginBounds.X, e.MarginBounds.Y), new Point(e.MarginBounds.X + rc.Width, e.MarginBounds.Y + rc.Height), Color.DarkGray, Color.White);
            Pen p1 = new Pen(Brushes.Black);

            e.Graphics.FillRectangle(brushHeader, rc);

            Rectangle rcHour = new Rectangle(0, 40, rc.Width, rc.Height - 40);

            // Rita ut timme kolumn till vänster vid orange
            printCalHour(e, rc);

            // Ritar ut en vertikal linje 
            int rw = 40;
            int rh = 40;
            Rectangle rc2 = e.MarginBounds;
            // The header box sits 40 units to the right of the left margin, and the week box fills
            // the 40 units to its left.
            Rectangle rc3 = new Rectangle(rc2.X+  rw, e.MarginBounds.Y, rw, rh);
            e.Graphics.DrawLine(p1, rc3.X, rc3.Y, rc3.X, rc.Height+e.MarginBounds.Y);
            rc3.Width = rc.Width - rw;
            
            // Unlike on screen, weekend days print in black text, because every day goes through
            // printCalHeaders.
            switch (activeDate.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    // Ritar ut håll dagar
                    printCalHeaders(e, ref rc3, lang.getLngString(1034, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    break;
                case DayOfWeek.Tuesday:
                    printCalHeaders(e, ref rc3, lang.getLngString(1035, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    break;
                case DayOfWeek.Wednesday:
                    printCalHeaders(e, ref rc3, lang.getLngString(1036, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    break;
                case DayOfWeek.Thursday:
                    printCalHeaders(e, ref rc3, lang.getLngString(1037, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    break;
                case DayOfWeek.Friday:
                    printCalHeaders(e, ref rc3, lang.getLngString(1038, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    break;
                case DayOfWeek.Saturday:
                    printCalHeaders(e, ref rc3, lang.getLngString(1039, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    break;
                case DayOfWeek.Sunday:
                    printCalHeaders(e, ref rc3, lang.getLngString(1040, StartMDI.settings.Language) + " " + activeDate.ToString("yyyy-MM-dd"));
                    break;
            }


            if (ShowNormalSpellTimeInCalendar)
            {
                printSpellTime(e, rc);
            }
            // Ritar ut Vecko rektangel längst upp till vänster
            Rectangle rc4 = e.MarginBounds;
            Rectangle rw2 = new Rectangle(rc4.X,e.MarginBounds.Y, rw, rh);
            Calendar cc = CultureInfo.InvariantCulture.Calendar;
            printCalHeaders(e, ref rw2, "V." + cc.GetWeekOfYear(activeDate, CalendarWeekRule.FirstDay, DayOfWeek.Monday).ToString());
            
            // HasMorePages is never set, so each print job is a single page.
            if (arSpell != null)
            {
                printBookedSpell(e, rc, arSpell);
            }

        }

        private void printBookedSpell(System.Drawing.Printing.PrintPageEventArgs g, Rectangle r, ArrayList spell)
        {
            try
            {
                // Pen position for the text list, 20 units below the calendar half; printSpellInfo
                // moves it down line by line through ref.
                PointF printHeader = new PointF(g.MarginBounds.X,r.Height + 20 + g.MarginBounds.Y);
 
                int rh = 40; // Bredden i pixlar som inte ska färgas
                int rw = Convert.ToInt32(r.Width - 40);
                int cal_num_of_spell = 0;
                int cal_pos_x, cal_pos_y;
                int cal_num_of_concurrent_spell = 0;
                int cal_real_num_of_concurrent_spell = 0;
                clSpell thisSpell;
                bool SpellsAreConcurrent = false;

                // Sort reorders the shared list in place by the spells' own comparison, so
                // afterwards the screen uses the new order for overlap columns and hit-test
                // priority.
                spell.Sort();
                for (int i = 0; i < spell.Count; i++)
                {
                    thisSpell = (clSpell)spell[i];
                    if (thisSpell.Status != SpellStatus.Deleted)
                    {
                        cal_num_of_spell = cal_num_of_spell + 1;
                        cal_real_num_of_concurrent_spell = 0;
                        cal_pos_x = -1;
                        cal_num_of_concurrent_spell = 0;
                        
                        for (int j = 0; j < spell.Count; j++)
                        {
                            
                            clSpell elem2 = (clSpell)spell[j];
                            if (elem2.Status != SpellStatus.Deleted)
                            {
                                SpellsAreConcurrent = false;
                                cal_real_num_of_concurrent_spell = cal_real_num_of_concurrent_spell + 1;
                        
                                if (thisSpell.FromTime > elem2.FromTime && thisSpell.FromTime < elem2.ToTime)
                                {
                                    SpellsAreConcurrent = true;
                                }
                                if (thisSpell.ToTime < elem2.ToTime && thisSpell.ToTime > elem2.FromTime)
                                {
                                    SpellsAreConcurrent = true;
                                }
                                if (thisSpell.FromTime < elem2.FromTime && thisSpell.ToTime > elem2.FromTime)
                                {
                                    SpellsAreConcurrent = true;
                                }
                                if (thisSpell.FromTime == elem2.FromTime || thisSpell.ToTime == elem2.ToTime)
                                {
                                    SpellsAreConcurrent = true;
                                }
                            
                                if (SpellsAreConcurrent)
                                {
                                    cal_pos_x = cal_pos_x + 1;
                                    if (cal_real_num_of_concurrent_spell < cal_num_of_spell)
                                    {
                                        cal_num_of_concurrent_spell = cal_num_of_concurrent_spell + 1;
                                        }
                                }
                            }
                        }

                        float yInc = (r.Height - rh) / 1440.0f;
                        cal_pos_y = (Convert.ToInt32(yInc * (thisSpell.FromTime.Hour * 60 + thisSpell.FromTime.Minute)) + rh);
                        
                        
                        TimeSpan ts = thisSpell.ToTime.Subtract(thisSpell.FromTime);

                        int bInc = Convert.ToInt32(yInc * (thisSpell.ToTime.Hour * 60 + thisSpell.ToTime.Minute));
 
                        Rectangle rcRect;
                        if (cal_pos_x == 0)
                        {
                            // Coordinates here are in page units offset by the margins, and they
                            // are stored into Pos and Size too, so until the next screen paint the
                            // control hit-tests against them.
                            rcRect = new Rectangle(40 + g.MarginBounds.X, cal_pos_y + g.MarginBounds.Y, rw, Convert.ToInt32(ts.TotalMinutes * yInc));
                            thisSpell.Pos = new Point(40 + g.MarginBounds.X, cal_pos_y + g.MarginBounds.Y);
                            thisSpell.Size = new SizeF(rw, Convert.ToInt32(ts.TotalMinutes * yInc));
                        }
                        else
                        {
                            int width = rw / (cal_pos_x + 1);
                            rcRect = new Rectangle(40 + g.MarginBounds.X + width * cal_num_of_concurrent_spell, cal_pos_y + g.MarginBounds.Y, width, Convert.ToInt32(ts.TotalMinutes * yInc));
                            thisSpell.Pos = new Point(40 + g.MarginBounds.X + width * cal_num_of_concurrent_spell, cal_pos_y + g.MarginBounds.Y);
                            thisSpell.Size = new SizeF(width, Convert.ToInt32(ts.TotalMinutes * yInc));
                        }

                        g.Graphics.FillRectangle(new SolidBrush(thisSpell.BgColor), rcRect);
                        
                        // Have mouse down over spell
                        if (thisSpell.TmpId == objId && thisSpell.SpellType == objType)
                        {
                            if (objId != 0)
                            {
                                if (isDraging)
                                {
                                    rcRect.X = Convert.ToInt32(mousePoint.X) - diffX;
                                    rcRect.Y = Convert.ToInt32(mousePoint.Y) - diffY;
                                    selectedObject = true;

                                    drawSpellInfo(g.Graphics, ref rcRect, thisSpell, isDraging, selectedObject);

                                }
                                ControlPaint.DrawBorder(g.Graphics, rcRect, Color.Red, ButtonBorderStyle.Solid);
                            }

                        }
                        else
                        {
                            // Unselected spells are listed as text below the calendar; the
                            // selected spell gets the red frame and is left out of the list.
                            selectedObject = false;
                            ControlPaint.DrawBorder3D(g.Graphics, rcRect, Border3DStyle.RaisedOuter);
                            printSpellInfo(g, ref printHeader, thisSpell);

                        }
                       drawIcon(g.Graphics, ref rcRect, thisSpell.MpType, thisSpell.SpellType, thisSpell.ResId, thisSpell.EmpId);
                        SpellIsChanged(this, null);

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " DailyCalender - bookedSpell", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
 
        /// <summary>
        /// Ritar ut tid för normalspelid
        /// </summary>
        private void printSpellTime(System.Drawing.Printing.PrintPageEventArgs g, Rectangle r)
        {
            // Same parsing and scale as drawSpellTime, with r.Height as the height of the day and
            // the bands shifted by the margins.
            int rw = r.Width / 2; // Antal rader
            int rh = 40; // Bredden i pixlar som inte ska färgas
            float yInc = (r.Height - rh) / 1440.0f; // Hur blir det i pixlar på varje minut?

            // Från tid
            int fromHour = 0;
            int fromMin = 0;

            // Till tid
            int toHour = 0;
            int toMin = 0;
            int index;

            if (StartMDI.settings.NormalSpellTimeFrom != "")
            {
                index = StartMDI.settings.NormalSpellTimeFrom.IndexOf(":");
                fromHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(0, index));
                fromMin = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(index + 1, StartMDI.settings.NormalSpellTimeFrom.Length - index - 1));
            }
            if (StartMDI.settings.NormalSpellTimeTo != "")
            {
                index = StartMDI.settings.NormalSpellTimeTo.IndexOf(":");
                toHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(0, index));
                toMin = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(index + 1, StartMDI.settings.NormalSpellTimeTo.Length - index - 1));
            }

            int topY = Convert.ToInt32(yInc * (fromHour * 60 + fromMin));
            int bottomY = Convert.ToInt32(yInc * (toHour * 60 + toMin));

            Rectangle rc = new Rectangle(g.MarginBounds.X, rh + g.MarginBounds.Y, r.Width+ g.MarginBounds.Y, topY);
            g.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(125, 255,255,255)),rc);

            Rectangle rc2 = new Rectangle(g.MarginBounds.X, bottomY + rh + g.MarginBounds.Y, r.Width + g.MarginBounds.X, r.Height + g.MarginBounds.Y);
            g.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(125, 255, 255, 255)), rc2);
      

        }

        /// <summary>
        /// Ritar ut helger
        /// </summary>
        private void printWeekend(System.Drawing.Printing.PrintPageEventArgs g, Rectangle rc)
        {
            int rw = rc.Width / 2;
            int rh = 40;

            Rectangle rcs = new Rectangle(rw * 6 + g.MarginBounds.X, rh + g.MarginBounds.Y, rc.Width - rw * 6, rc.Height - rh);
            g.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(40, 255, 128, 0)), rcs);
        }
        /// <summary>
        /// Prints one line per spell: start date and time, end time, name, resource, customer and
        /// comment, separated by five spaces. The shared point moves down by the measured height
        /// through ref, and nothing moves the list onto a further page.
        /// </summary>
        private void printSpellInfo(System.Drawing.Printing.PrintPageEventArgs g, ref PointF rc, clSpell sp)
        {
            string fullSpellInfo;

            fullSpellInfo = sp.FromTime.ToString("yyyy-MM-dd HH:mm") + " - " + sp.ToTime.ToString("HH:mm") + "     " + sp.SpellName + "     " + sp.ResourseName + "     " + sp.Customer + "     " + sp.Comment;
            SizeF sz = g.Graphics.MeasureString(fullSpellInfo, this.Font);
            g.Graphics.DrawString(fullSpellInfo, this.Font, Brushes.Black, rc);
            rc.Y = rc.Y + sz.Height;
        }

        private void printHeader(System.Drawing.Printing.PrintPageEventArgs g)
        {
            string headerInfo = lang.getLngString(1159, StartMDI.settings.Language);
            Font stdFont = new Font("",16);
            SizeF sz = g.Graphics.MeasureString(headerInfo, stdFont);
            g.Graphics.DrawString(headerInfo, stdFont, Brushes.Black, g.MarginBounds.X, g.MarginBounds.Y-30);
        }

        /// <summary>
        /// The caption's vertical position adds MarginBounds.Y to half the box height, which
        /// assumes rc.Y is the top margin, as in both calls.
        /// </summary>
        private void printCalHeaders(System.Drawing.Printing.PrintPageEventArgs g,ref Rectangle rc, string caption)
        {
            LinearGradientBrush brush = new LinearGradientBrush(new Point(g.MarginBounds.Top), new Point(g.MarginBounds.X, g.MarginBounds.Y), Color.DarkBlue, Color.White);
            g.Graphics.FillRectangle(brush, rc);
            ControlPaint.DrawBorder(g.Graphics, rc, Color.Black, ButtonBorderStyle.Solid);

            SizeF sf = g.Graphics.MeasureString(caption,this.Font);
            g.Graphics.DrawString(caption,this.Font, Brushes.Black, rc.X + (rc.Width - sf.Width) / 2, rc.Height / 2 - sf.Height / 2 + g.MarginBounds.Y);
                   
            rc.Offset(40, 0);

        }

        private void printCalHour(System.Drawing.Printing.PrintPageEventArgs g,Rectangle rcHour)
        {
            // Lines run across the margin width from 40 units below the top margin, with each step
            // a 24th of the calendar height minus 40; labels are drawn just above each line.
            LinearGradientBrush brush = new LinearGradientBrush(new Point(g.MarginBounds.Top), new Point(g.MarginBounds.X, g.MarginBounds.Y), Color.Gray, Color.White);
            Pen p1 = new Pen(Brushes.Black);
            Pen p2 = new Pen(Brushes.White);

            float f = g.MarginBounds.Y+40;
            float inc = ((float)(rcHour.Height-40) / 24f);
            for (int h = -1; h <= 24; h++)
            {
                // Draw a line
                if (h == 24)
                {
                    g.Graphics.DrawLine(p1, 0 + g.MarginBounds.X, g.MarginBounds.Y+40, g.MarginBounds.Right, g.MarginBounds.Top+ 40);
                }
                else
                {
                    g.Graphics.DrawLine(p1, g.MarginBounds.X, f, g.MarginBounds.Right, f);
                }

                SizeF sz = g.Graphics.MeasureString(h.ToString() + ".00", this.Font);
                if (h < 10)
                {
                    g.Graphics.DrawString("0" + h.ToString() + ".00", this.Font, p2.Brush, g.MarginBounds.X+5, f-sz.Height);
                }
                else
                {
                    g.Graphics.DrawString(h.ToString() + ".00", this.Font, p2.Brush, g.MarginBounds.X+5, f-sz.Height);
                }
                f += inc;
            }
        }

        public void skrivUtVeckochemaToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            printDialog1.Document = printDocument1;
            // Both dialogs have to return OK, and cancelling either prints nothing. The chosen
            // page settings become the document's defaults, which PrintPage reads through
            // MarginBounds.
            if (printDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pageSetupDialog1.EnableMetric = true;
                pageSetupDialog1.Document = printDocument1;
                if (pageSetupDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    printDocument1.DefaultPageSettings = pageSetupDialog1.PageSettings;
                    // Mono's preview leaves its own controller on the document; a plain one prints to the printer.
                    printDocument1.PrintController = new System.Drawing.Printing.StandardPrintController();
                    printDocument1.Print();
                }
            }
        }

        private void sparaSomChemamallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Save to template
            SaveAsTemplate myTemplate = new SaveAsTemplate();
            // The template dialog receives the list itself, not a copy.
            myTemplate.Spell = Spell;
            myTemplate.ShowDialog();

        }

        private void användChemamallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetTemplate myGetTemplate = new GetTemplate();
            myGetTemplate.UseTemplateOnDay = activeDate;
            myGetTemplate.ShowDialog();
            // Raised whatever the dialog returned; the control does not redraw on its own here.
            ReloadCalender(this, null);
        }

        private void förhandsgranskaUtskriftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Send the print dialog
            printDialog1.Document = printDocument1;
            // Same dialog sequence as printing; the preview then shows the output of the same
            // PrintPage handler.
            if (printDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pageSetupDialog1.EnableMetric = true;
                pageSetupDialog1.Document = printDocument1;
                if (pageSetupDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    printDocument1.DefaultPageSettings = pageSetupDialog1.PageSettings;
                    printPreviewDialog1.Document = printDocument1;
                    // Mono's PrintDialog leaves a printing controller on the document, and its preview would
                    // print through that one; in place of a plain controller the preview puts its own.
                    printDocument1.PrintController = new System.Drawing.Printing.StandardPrintController();
                    printPreviewDialog1.ShowDialog();
                }
            }

        }

        private void SetTextOnForm()
        {
 	        // Replaces the designer's menu and tooltip texts with localized strings. The Kommentar
 	        // item is not set here and keeps its designer text.
 	        CalenderToolStripMenuItem.Text = lang.getLngString(1023, StartMDI.settings.Language);
            publiceraPåManplanseToolStripMenuItem.Text = lang.getLngString(1158, StartMDI.settings.Language);
            ändraToolStripMenuItem.Text = lang.getLngString(1153, StartMDI.settings.Language);
            egenskaperToolStripMenuItem.Text = lang.getLngString(1054, StartMDI.settings.Language);
            toolTip2.ToolTipTitle = lang.getLngString(1097, StartMDI.settings.Language);
            skrivUtVeckochemaToolStripMenuItem1.Text = lang.getLngString(1154, StartMDI.settings.Language);
            sparaSomChemamallToolStripMenuItem.Text = lang.getLngString(1155, StartMDI.settings.Language);
            användChemamallToolStripMenuItem.Text = lang.getLngString(1156, StartMDI.settings.Language);
            förhandsgranskaUtskriftToolStripMenuItem.Text = lang.getLngString(1157, StartMDI.settings.Language);
        }

        private void kommentarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int i = 0;
            try
            {
                foreach (clSpell spell in arSpell)
                {
                    if (spell.Status != SpellStatus.Deleted)
                    {
                        // Normal and Event spells dispatch as in the Ändra item. A Rule occurrence
                        // that matches objDate instead opens a comment dialog prefilled from
                        // clRepSpell for that spell and date, and the text is saved on OK.
                        if (objId == spell.TmpId && spell.SpellType == SpellType.Normal)
                        {
                            ChangeSpell(this, spell);
                            break;
                        }
                        else if (objId == spell.TmpId && spell.SpellType == SpellType.Rule && spell.FromTime == objDate)
                        {
                            if (!alreadyAsktForDelete)
                            {
                                dlgCommentToSpell dlgComment = new dlgCommentToSpell();
                                clRepSpell rs = new clRepSpell();

                                dlgComment.tbComment.Text = rs.CheckForMessageForThisRepSpell(spell.Id, this.objDate);

                                DialogResult dlgRes = dlgComment.ShowDialog();
                                if (dlgRes == DialogResult.OK)
                                {
                                    rs.saveComment(spell, dlgComment.tbComment.Text);
                                }
                                dlgComment.closeDialog();
                                // Reuses the delete guard so that only one comment dialog opens
                                // per click.
                                alreadyAsktForDelete = true;
                            }

                        }
                        else if (objId == spell.TmpId && spell.SpellType == SpellType.Event)
                        {
                            ChangeEvent(this, spell);
                            break;

                        }

                    }
                    i += 1;
                }
                alreadyAsktForDelete = false;
                this.Invalidate();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, lang.getLngString(1144, StartMDI.settings.Language) + " WeeklyCalendar - CalenderToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
           
            
        }
        /// <summary>
        /// Replaces the contents of the shared list with fresh copies from the redo snapshot, so
        /// later edits leave the snapshot unchanged; an empty snapshot leaves the list untouched.
        /// Only the properties assigned below are carried over.
        /// </summary>
        public void redo()
        {
            if (redoArSpell.Count == 0)
            {
                return;
            }
            arSpell.Clear();
            foreach (clSpell s1 in redoArSpell)
            {
                clSpell s2 = new clSpell();
                s2.TmpId = s1.TmpId;
                s2.Id = s1.Id;
                s2.Pos = s1.Pos;
                s2.FromTime = s1.FromTime;
                Console.WriteLine("Återläsning: Fromtime = " + s2.FromTime.ToString());
                s2.ToTime = s1.ToTime;
                s2.Size = s1.Size;
                s2.BgColor = s1.BgColor;
                s2.Status = s1.Status;
                s2.SpellName = s1.SpellName;
                s2.ResourseName = s1.ResourseName;
                s2.Customer = s1.Customer;
                s2.Comment = s1.Comment;
                s2.ComId = s1.ComId;
                s2.ResId = s1.ResId;
                s2.EmpId = s1.EmpId;
                s2.CustId = s1.CustId;
                s2.Break1FromTime = s1.Break1FromTime;
                s2.Break2FromTime = s1.Break2FromTime;
                s2.Break3FromTime = s1.Break3FromTime;
                s2.Break4FromTime = s1.Break4FromTime;
                s2.Break1ToTime = s1.Break1ToTime;
                s2.Break2ToTime = s1.Break2ToTime;
                s2.Break3ToTime = s1.Break3ToTime;
                s2.Break4ToTime = s1.Break4ToTime;
                s2.SpellType = s1.SpellType;
                s2.MpType = s1.MpType;
                arSpell.Add(s2);
            }

            // Reapplies the styles and texts; the restored spells appear on the next repaint.
            DailyCalendar_Load(this, null); 
            
        }

        /// <summary>
        /// Works like redo but uses the undo snapshot. It does not consume the snapshot, so
        /// repeated undo keeps restoring the state from before the last left press.
        /// </summary>
        public void undo()
        {
            if (undoArSpell.Count == 0)
            {
                return;
            }
            arSpell.Clear();
            foreach (clSpell s1 in undoArSpell)
            {
                clSpell s2 = new clSpell();
                s2.TmpId = s1.TmpId;
                s2.Id = s1.Id;
                s2.Pos = s1.Pos;
                s2.FromTime = s1.FromTime;
                Console.WriteLine("Återläsning: Fromtime = " + s2.FromTime.ToString());
                s2.ToTime = s1.ToTime;
                s2.Size = s1.Size;
                s2.BgColor = s1.BgColor;
                s2.Status = s1.Status;
                s2.SpellName = s1.SpellName;
                s2.ResourseName = s1.ResourseName;
                s2.Customer = s1.Customer;
                s2.Comment = s1.Comment;
                s2.ComId = s1.ComId;
                s2.ResId = s1.ResId;
                s2.EmpId = s1.EmpId;
                s2.CustId = s1.CustId;
                s2.Break1FromTime = s1.Break1FromTime;
                s2.Break2FromTime = s1.Break2FromTime;
                s2.Break3FromTime = s1.Break3FromTime;
                s2.Break4FromTime = s1.Break4FromTime;
                s2.Break1ToTime = s1.Break1ToTime;
                s2.Break2ToTime = s1.Break2ToTime;
                s2.Break3ToTime = s1.Break3ToTime;
                s2.Break4ToTime = s1.Break4ToTime;
                s2.SpellType = s1.SpellType;
                s2.MpType = s1.MpType;
                arSpell.Add(s2);
            }
            DailyCalendar_Load(this, null); 
        }
        /// <summary>
        /// Called on every left press before anything changes. Each spell is copied field by field,
        /// so moving or deleting spells in arSpell afterwards leaves the copy unchanged.
        /// </summary>
        private void createUndoBackup()
        {
            undoArSpell.Clear();
            foreach (clSpell s1 in arSpell)
            {
                clSpell s2 = new clSpell();
                s2.TmpId = s1.TmpId;
                s2.Id = s1.Id;
                s2.Pos = s1.Pos;
                s2.FromTime = s1.FromTime;
                Console.WriteLine("Backup:Fromtime = " + s2.FromTime.ToString());
                s2.ToTime = s1.ToTime;
                s2.Size = s1.Size;
                s2.BgColor = s1.BgColor;
                s2.Status = s1.Status;
                s2.SpellName = s1.SpellName;
                s2.ResourseName = s1.ResourseName;
                s2.Customer = s1.Customer;
                s2.Comment = s1.Comment;
                s2.ComId = s1.ComId;
                s2.ResId = s1.ResId;
                s2.EmpId = s1.EmpId;
                s2.CustId = s1.CustId;
                s2.Break1FromTime = s1.Break1FromTime;
                s2.Break2FromTime = s1.Break2FromTime;
                s2.Break3FromTime = s1.Break3FromTime;
                s2.Break4FromTime = s1.Break4FromTime;
                s2.Break1ToTime = s1.Break1ToTime;
                s2.Break2ToTime = s1.Break2ToTime;
                s2.Break3ToTime = s1.Break3ToTime;
                s2.Break4ToTime = s1.Break4ToTime;
                s2.SpellType = s1.SpellType;
                s2.MpType = s1.MpType;
                undoArSpell.Add(s2);
            }
        }
        /// <summary>
        /// Called at the end of every mouse release, with the same field-by-field copy as the undo
        /// snapshot.
        /// </summary>
        private void createRedoBackup()
        {
            redoArSpell.Clear();
            foreach (clSpell s1 in arSpell)
            {
                clSpell s2 = new clSpell();
                s2.TmpId = s1.TmpId;
                s2.Id = s1.Id;
                s2.Pos = s1.Pos;
                s2.FromTime = s1.FromTime;
                Console.WriteLine("Backup:Fromtime = " + s2.FromTime.ToString());
                s2.ToTime = s1.ToTime;
                s2.Size = s1.Size;
                s2.BgColor = s1.BgColor;
                s2.Status = s1.Status;
                s2.SpellName = s1.SpellName;
                s2.ResourseName = s1.ResourseName;
                s2.Customer = s1.Customer;
                s2.Comment = s1.Comment;
                s2.ComId = s1.ComId;
                s2.ResId = s1.ResId;
                s2.EmpId = s1.EmpId;
                s2.CustId = s1.CustId;
                s2.Break1FromTime = s1.Break1FromTime;
                s2.Break2FromTime = s1.Break2FromTime;
                s2.Break3FromTime = s1.Break3FromTime;
                s2.Break4FromTime = s1.Break4FromTime;
                s2.Break1ToTime = s1.Break1ToTime;
                s2.Break2ToTime = s1.Break2ToTime;
                s2.Break3ToTime = s1.Break3ToTime;
                s2.Break4ToTime = s1.Break4ToTime;
                s2.SpellType = s1.SpellType;
                s2.MpType = s1.MpType;
                redoArSpell.Add(s2);
            }
        }

    }
}
