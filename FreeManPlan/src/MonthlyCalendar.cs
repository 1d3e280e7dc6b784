/*
 * Draws one month as day columns against a 24-hour scale, places each non-deleted clSpell in
 * arSpell as a coloured block, and lets the user drag, Ctrl-copy, delete, edit, comment on and
 * print them. Paint computes the month length and writes each drawn block's Pos and Size back into
 * its spell. The mouse handlers hit-test those stored rectangles, so they rely on the last paint.
 * A left press saves an undo snapshot and records the grabbed spell, a move with the button held
 * starts a drag, and a release converts the drop point to a start time and saves a redo snapshot.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using se.alvotix.FreeManPlan.Communicator;

namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// All layout is recomputed on each paint from the control size and activeDate. The spell list,
    /// the current selection and the undo and redo snapshots live in the fields below and are
    /// shared by every handler.
    /// </summary>
    public class MonthlyCalendar : UserControl
    {
        #region "Members"
        /// <summary>
        /// Looks up user-facing text by number for StartMDI.settings.Language. Message boxes,
        /// tooltip labels and menu captions take their text from it.
        /// </summary>
        clCulture lang = new clCulture();
        /// <summary>
        /// Spells shown in the month. Entries marked Deleted stay in the list, but drawing, hit
        /// tests and menu actions skip them. The delete handler removes an entry outright only when
        /// its status is neither Updated nor Unchanged.
        /// </summary>
        private ArrayList arSpell = new ArrayList();  
        /// <summary>
        /// Copies of every spell, taken at the last left mouse press before a drag can change
        /// anything; undo() rebuilds arSpell from it. It holds one level only, since each press
        /// clears it first.
        /// </summary>
        private ArrayList undoArSpell = new ArrayList();
        /// <summary>
        /// Copies of every spell, taken at the end of each mouse release. redo() rebuilds arSpell
        /// from it, so after an undo it restores the state the last release left. It holds one
        /// level only.
        /// </summary>
        private ArrayList redoArSpell = new ArrayList();

        /// <summary>
        /// Filled by the remote event delete in the delete menu handler. Its err, msg and res
        /// fields pick which message is shown when that call fails.
        /// </summary>
        result webresult = new result();

        clSpell thisSpell = new clSpell();
        /// <summary>
        /// True between MyMouseDown and MyMouseUp. MyMouseMove draws the rubber-band frame only
        /// while it is set.
        /// </summary>
        private bool bHaveMouse = false;
        /// <summary>
        /// Mouse position from the latest drag move. bookedSpell subtracts the grab offset from it
        /// to draw the dragged block under the cursor.
        /// </summary>
        PointF mousePoint = new PointF();
        /// <summary>
        /// Supplies the first day of activeDate's month to getDateAndTimeFromPos, which counts the
        /// column index from that day.
        /// </summary>
        ClCalendarHelper cal = new ClCalendarHelper();

        /// <summary>
        /// Rubber-band anchor in client coordinates, set by MyMouseDown. MyMouseUp sets it back to
        /// -1, -1.
        /// </summary>
        Point ptOriginal = new Point();
        /// <summary>
        /// Far corner of the frame currently on screen. An X of -1 means no frame has been drawn
        /// yet, so nothing has to be erased before the next one is drawn.
        /// </summary>
        Point ptLast = new Point();

        /// <summary>
        /// Any date in the month to show. Paint and getDateAndTimeFromPos use its year and month,
        /// and use its Day only to step to the month's first or last day. Printing and the template
        /// action read it too.
        /// </summary>
        DateTime activeDate;

        ManPlanType idType;
        /// <summary>
        /// TmpId of the selected spell, with 0 meaning none. The drag and draw code match it
        /// together with objType, and the menu handlers match it together with a fixed SpellType. A
        /// spell whose TmpId is 0 can therefore never be outlined or dragged.
        /// </summary>
        int objId = 0;
        /// <summary>
        /// FromTime of the spell last clicked without a drag. For Rule spells, the delete and
        /// comment menus open their dialog only for an entry whose start equals this value.
        /// </summary>
        DateTime objDate;
        /// <summary>
        /// SpellType of the spell grabbed in MouseDown. A click-selection in MouseUp does not
        /// change it, because that code sets only objId and objDate.
        /// </summary>
        SpellType objType;

        /// <summary>
        /// Set in MouseMove while the left button moves a Normal spell. MouseUp reads it to choose
        /// between a drop and a plain click, then clears it. While it is set, bookedSpell draws the
        /// grabbed block at the cursor.
        /// </summary>
        bool isDraging = false;
        /// <summary>
        /// Set by bookedSpell just before it calls drawSpellInfo: true for the block being dragged,
        /// false for unselected blocks.
        /// </summary>
        bool selectedObject = false;
        /// <summary>
        /// Stops a dialog or message box from showing more than once during one pass over arSpell.
        /// Each handler sets it after asking, and the handlers clear it again after their loops.
        /// </summary>
        bool alreadyAsktForDelete = false;

        /// <summary>
        /// Answer to the last confirmation box. The Event branch of the delete handler asks only
        /// once per click and reuses this answer for any further matching entries in the same pass.
        /// </summary>
        DialogResult result;
        /// <summary>
        /// Offset from the grabbed block's top-left corner to the cursor, set in MouseDown together
        /// with diffY. A drop subtracts it, so the block's top edge fixes the new start time rather
        /// than the cursor. Example: grabbing 30 px below the top and releasing at Y 218 gives a
        /// start point at Y 188.
        /// </summary>
        int diffX = 0;
        int diffY = 0;
        /// <summary>
        /// Days in activeDate's month, set only by Paint. The column widths used in printing and in
        /// getDateAndTimeFromPos divide by it, so those paths rely on a paint having run for the
        /// current month.
        /// </summary>
        int nrOfDaysInMonth = 0;

        /// <summary>
        /// Every event below is raised directly with no null check, so the host needs a handler on
        /// each event the control raises before it paints or is clicked.
        /// </summary>
        public delegate void SelectedSpellEvent(object sender, clSpell sp);

        /// <summary>
        /// Raised from MouseUp for each live spell under a click that ended no drag, passing that
        /// spell.
        /// </summary>
        public event SelectedSpellEvent SpellIsSelected;
        /// <summary>
        /// Raised with an Event spell by ändraToolStripMenuItem_Click and
        /// kommentarToolStripMenuItem_Click.
        /// </summary>
        public event SelectedSpellEvent ChangeEvent;
        /// <summary>
        /// Raised with a Normal spell by ändraToolStripMenuItem_Click and
        /// kommentarToolStripMenuItem_Click.
        /// </summary>
        public event SelectedSpellEvent ChangeSpell;
        /// <summary>
        /// Raised with a Rule spell by ändraToolStripMenuItem_Click.
        /// </summary>
        public event SelectedSpellEvent ChangeRepSpell;
        /// <summary>
        /// Raised with a Normal spell by egenskaperToolStripMenuItem_Click.
        /// </summary>
        public event SelectedSpellEvent ShowProperies;
        /// <summary>
        /// Raised with a null spell after the template dialog closes, whatever that dialog
        /// returned.
        /// </summary>
        public event SelectedSpellEvent ReloadCalender;

        /// <summary>
        /// Raised once per spell drawn by bookedSpell and printBookedSpell, and after each drop or
        /// copy in MouseUp. The sender is the control and the event args are null.
        /// </summary>
        public event EventHandler SpellIsChanged;
        /// <summary>
        /// Raised when a drop, a Ctrl-copy or the deletion of a Normal spell changes arSpell.
        /// </summary>
        public event EventHandler isDirty;

        //tempvariabler
        private bool showNormalSpellTimeInCalendar = false;
        /// <summary>
        /// Switches the hover tooltip in MouseMove on or off. When it is false the handler never
        /// shows the tooltip and only clears it.
        /// </summary>
        private bool showInfoBoxInCalender = false;
        private string normalSpellTimeFrom = "";
        private string normalSpellTimeTo = "";
        #endregion

        #region "Publics"
        public bool ShowInfoBoxInCalender
        {
            get { return showInfoBoxInCalender; }
            set { showInfoBoxInCalender = value; }
        }

        /// <summary>
        /// When true, Paint and printing dim the hours before and after the working times held in
        /// StartMDI.settings.
        /// </summary>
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
        /// TmpId of the selected spell. Setting it from outside changes which block gets the red
        /// outline at the next paint, provided objType also matches; 0 clears the selection.
        /// </summary>
        public int ObjId
        {
            get { return objId; }
            set { objId = value; }
        }

        public ManPlanType IdType
        {
            get { return idType; }
            set { idType = value; }
        }

        /// <summary>
        /// Returns or replaces the live list itself. Paint skips drawing spells when the list is
        /// null, while undo, redo and the mouse handlers enumerate it directly.
        /// </summary>
        public ArrayList Spell
        {
            get { return arSpell; }
            set { arSpell = value; }
        }

        /// <summary>
        /// Setting it does not repaint. Call fillCal afterwards so that nrOfDaysInMonth and the
        /// columns follow the new month.
        /// </summary>
        public DateTime ActiveDate
        {
            get { return  activeDate; }
            set { activeDate = value; }
        }
        #endregion

        //used for marking a area with mouse
        #region "Zoom Area"
        public void MyMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Starts a rubber-band selection. The anchor is the press point, and ptLast is reset
            // so the first move has nothing to erase.
            bHaveMouse = true;

            ptOriginal.X = e.X;
            ptOriginal.Y = e.Y;

            ptLast.X = -1;
            ptLast.Y = -1;
        }

        /// <summary>
        /// Draws a dashed XOR frame between two client points. ControlPaint.DrawReversibleFrame
        /// works in screen coordinates, hence the conversion. Drawing the same frame a second time
        /// restores the screen, which is how the previous frame is erased.
        /// </summary>
        private void MyDrawReversibleRectangle(Point p1, Point p2)
        {
            System.Drawing.Rectangle rc = new System.Drawing.Rectangle();

            p1 = this.PointToScreen(p1);
            p2 = this.PointToScreen(p2);

            // Corners are normalized so width and height are never negative. Example in screen
            // coordinates: p1 (50, 80) and p2 (20, 100) give X 20, width 30, Y 80 and height 20.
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

            ControlPaint.DrawReversibleFrame(rc, Color.Black, System.Windows.Forms.FrameStyle.Dashed);
        }

        /// <summary>
        /// Ends the rubber band. The frame still on screen is drawn once more to erase it, then
        /// both points return to the -1 sentinel.
        /// </summary>
        public void MyMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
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

        public void MyMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point ptCurrent = new Point(e.X, e.Y);


            if (bHaveMouse)
            {
                // If the previous rectangle is different than the last rectangle,
                // it needs to be redrawn.  To get rid of it, simply call 
                // MyDrawReversibleRectangle again with the same points.
                if (ptLast.X != -1)
                {
                    MyDrawReversibleRectangle(ptOriginal, ptLast);
                }

                // ptLast is stored before drawing so that the next move erases exactly this frame.
                ptLast = ptCurrent;

                MyDrawReversibleRectangle(ptOriginal, ptCurrent);
            }
        }
        #endregion

        #region "Events"

        /// <summary>
        /// Builds the child components. Paint styles and localized captions are applied later, in
        /// the Load handler.
        /// </summary>
        public MonthlyCalendar()
        {
            //Creates the  monthly calendar

            InitializeComponent();
        }

        /// <summary>
        /// Turns on double buffering, skips background erasing outside WM_PAINT, and localizes the
        /// menu captions. undo and redo call it again after swapping the contents of arSpell.
        /// </summary>
        private void MonthlyCalendar_Load(object sender, EventArgs e)
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            SetTextOnForm();

        }

        /// <summary>
        /// Paints back to front: background gradient, hour scale, day columns and headers, optional
        /// working-time dimming, month label, then the spell blocks. Later layers cover earlier
        /// ones, so the order matters.
        /// </summary>
        private void MonthlyCalendar_Paint(object sender, PaintEventArgs e)
        {
            LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), Color.DarkGray, Color.White);

            Calendar cal = System.Globalization.CultureInfo.InvariantCulture.Calendar;
            // Recomputed on every paint so that mouse-to-time conversion, printing and layout all
            // use the month currently shown. The invariant culture's Gregorian calendar gives 28
            // to 31 days.
            nrOfDaysInMonth = cal.GetDaysInMonth(activeDate.Year, activeDate.Month);

            Pen pen = new Pen(Brushes.Black);

            e.Graphics.FillRectangle(brush, this.ClientRectangle);

            // Draws the side for hours
            Rectangle rcHour = new Rectangle(0, 40, this.ClientRectangle.Width, this.ClientRectangle.Height - 40);
            drawCalHour(e.Graphics, rcHour);

            // The control is split into n + 1 equal columns: n day columns plus a band on the left
            // for the hour labels and the month name. Example: a width of 772 and a 31-day month
            // give 772 / 32 = 24 px per day and a band of 772 - 744 = 28 px.
            int width = this.Width / (nrOfDaysInMonth + 1);
            int height = 40;
            int dayOffset = this.Width - width * nrOfDaysInMonth;

            // Headers are laid out from the right edge leftwards. The rectangle starts just past
            // the right edge and day starts on the next month's first day. The first of the n + 1
            // passes therefore draws outside the visible area, and the following passes put the
            // month's last day in the rightmost column and day 1 next to the band.
            Rectangle rc = new Rectangle(this.ClientRectangle.Width, 0, width, height);
            DateTime day = new DateTime();
            // Example: an activeDate of 15 March adds 31 - 15 + 1 = 17 days, which gives 1 April.
            day = activeDate.AddDays((nrOfDaysInMonth - activeDate.Day + 1));

            for (int i = nrOfDaysInMonth + 1; i > 0; i--)
            {
                //Draw line down for each day
                e.Graphics.DrawLine(pen, rc.X, 40, rc.X, this.Height);

                // Weekdays get black captions through drawCalHeaders and weekend days get red ones
                // through drawWeekend. Both move rc one column to the left, and that shift is what
                // walks the loop across the month.
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
                {
                    drawCalHeaders(e.Graphics, ref rc, day.Date.ToString("dd"));
                }
                else
                {
                    drawWeekend(e.Graphics, ref rc, day.Date.ToString("dd"));
                }

                day = day.AddDays(-1);
            }

            if (showNormalSpellTimeInCalendar)
            {
                drawSpellTime(e.Graphics);
            }

            // The month label fills the left band above the hour labels, and its width is the
            // pixels left over after the day columns. The names are fixed English three-letter
            // abbreviations, independent of the language setting.
            Rectangle rcHead = new Rectangle(0, 0, dayOffset, 40);
            String month = "";
            switch (activeDate.Month)
            {
                case 1:
                    month = "Jan";
                    break;
                case 2:
                    month = "Feb";
                    break;
                case 3:
                    month = "Mar";
                    break;
                case 4:
                    month = "Apr";
                    break;
                case 5:
                    month = "May";
                    break;
                case 6:
                    month = "Jun";
                    break;
                case 7:
                    month = "Jul";
                    break;
                case 8:
                    month = "Aug";
                    break;
                case 9:
                    month = "Sep";
                    break;
                case 10:
                    month = "Oct";
                    break;
                case 11:
                    month = "Nov";
                    break;
                case 12:
                    month = "Dec";
                    break;
            }
         

            drawCalHeaders(e.Graphics, ref rcHead, month);

            Console.WriteLine("Börjar rita " + DateTime.Now);
            // A null list leaves only the empty grid.
            if (arSpell != null)
            {
                bookedSpell(e.Graphics, arSpell);
            }
        }

        /// <summary>
        /// Fills one header cell and centres the caption in it, then shifts the caller's rectangle
        /// one column to the left through the ref parameter, using the same column width as
        /// bookedSpell. The vertical position ignores rc.Y, which is 0 for every header cell Paint
        /// passes in.
        /// </summary>
        private void drawCalHeaders(Graphics g, ref Rectangle rc, string caption)
        {
            LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(0, rc.Height), Color.DarkBlue, Color.White);

            g.FillRectangle(brush, rc);
            ControlPaint.DrawBorder(g, rc, Color.Black, ButtonBorderStyle.Solid);

            SizeF sz = g.MeasureString(caption, this.Font);
            g.DrawString(caption, this.Font, Brushes.Black, rc.X + (rc.Width - sz.Width) / 2, rc.Height / 2 - sz.Height / 2);

            rc.Offset((this.ClientRectangle.Width / (nrOfDaysInMonth + 1)) * (-1), 0);
        }

        /// <summary>
        /// Same as drawCalHeaders but with a red caption. It is used for the Saturday and Sunday
        /// columns.
        /// </summary>
        private void drawWeekend(Graphics g, ref Rectangle rc, string caption)
        {
            LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(0, rc.Height), Color.DarkBlue, Color.White);

            g.FillRectangle(brush, rc);
            ControlPaint.DrawBorder(g, rc, Color.Black, ButtonBorderStyle.Solid);


            SizeF sz = g.MeasureString(caption, this.Font);
            g.DrawString(caption, this.Font, Brushes.Red, rc.X + (rc.Width - sz.Width) / 2, rc.Height / 2 - sz.Height / 2);

            rc.Offset((this.ClientRectangle.Width / (nrOfDaysInMonth + 1)) * (-1), 0);

        }

        /// <summary>
        /// Writes text inside a block, starting 17 px below its top, under the 16 px icon row. For
        /// the dragged block it instead shows a yellow box with the times its current top and
        /// bottom edges would drop to. Otherwise it writes the from-time, to-time, name, customer
        /// and resource one per line, stopping at the first line that would not end above the
        /// block's bottom edge.
        /// </summary>
        private void drawSpellInfo(Graphics g, ref Rectangle rc, clSpell sp, bool isDraging, bool selectedObject)
        {
            Size size = new Size(rc.Width, this.Font.Height);
            Rectangle rcTemp = new Rectangle(rc.Location, size);
            rcTemp.Offset(0, 17);

            if (isDraging)
            {
                if (selectedObject)
                {
                    string returnStr = "";
                    Point point = rc.Location;
                    Point p1 = new Point(point.X, rc.Location.Y);
                    point = rc.Location;
                    Point p2 = new Point(point.X, rc.Location.Y + rc.Height);
                    string firstDate = "";
                    string secDate = "";
                    string iDate = "";

                    // getDateAndTimeFromPos turns each edge into a date-and-time string. Only the
                    // first output of each call is shown, so iDate just receives the second.
                    getDateAndTimeFromPos(p1, ref firstDate, ref iDate);
                    getDateAndTimeFromPos(p2, ref secDate, ref iDate);

                    returnStr = firstDate + "\n" + secDate;
                    SizeF measureSizeMin = g.MeasureString(returnStr, this.Font);

                    // The box is sized to the two measured lines, so it can extend past a narrow
                    // block.
                    rcTemp.Width = Convert.ToInt32(measureSizeMin.Width);
                    rcTemp.Height = Convert.ToInt32(measureSizeMin.Height);

                    g.FillRectangle(Brushes.LightYellow, rcTemp);
                    g.DrawString(returnStr, this.Font, Brushes.Black, rcTemp);
                    ControlPaint.DrawBorder3D(g, rcTemp, Border3DStyle.RaisedOuter);
                    return;
                }
            }

            string str = sp.FromTime.ToString("HH:mm") + "-";
            // Lines are font height plus 2 px apart, and each must end strictly above the bottom
            // edge. Example: with a 13 px font, a 60 px block shows the two times at 17 and 32 px.
            // The name would sit at 47 px and end exactly at 60, which the strict test rejects.
            if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
            {
                g.DrawString(str, this.Font, Brushes.Black, rcTemp);
                str = sp.ToTime.ToString("HH:mm");
                rcTemp.Offset(0, size.Height + 2);

                if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                {
                    g.DrawString(str, this.Font, Brushes.Black, rcTemp);
                    str = sp.SpellName.Trim();
                    rcTemp.Offset(0, size.Height + 2);

                    if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                    {
                        g.DrawString(str, this.Font, Brushes.Black, rcTemp);
                        str = sp.Customer.Trim();
                        rcTemp.Offset(0, size.Height + 2);

                        if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                        {
                            g.DrawString(str, this.Font, Brushes.Black, rcTemp);
                            str = sp.ResourseName.Trim();
                            rcTemp.Offset(0, size.Height + 2);

                            if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                            {
                                g.DrawString(str, this.Font, Brushes.Black, rcTemp);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Icons are loaded from the current directory on every call and disposed at its end. A
        /// missing file makes the Icon constructor throw, and bookedSpell's catch reports it.
        /// </summary>
        private void drawIcon(Graphics g, ref Rectangle rc, ManPlanType mp, SpellType spType, int resId, int empId)
        {

            string dir = System.Environment.CurrentDirectory;
            Size size = new Size(16, 16);

            Icon icoRes = new Icon(dir + "\\res.ico");
            Icon icoEmp = new Icon(dir + "\\User.ico");
            Icon icoSpellRep = new Icon(dir + "\\Repeat.ico");
            Icon icoToMp = new Icon(dir + "\\bound.ico");
            Icon icoEvent = new Icon(dir + "\\Event.ico");


            // Icons go in a 16 px row at the block's top-left corner, 1 px in. A second icon sits
            // one slot to the right and is drawn only when the block is wider than two icons and
            // taller than the icon row.
            Rectangle rcTemp = new Rectangle(rc.Location, size);

            rcTemp.Offset(1, 1);

            // Company spells always get the event icon, with no size checks. ManPlanUser shows the
            // user icon plus a repeat icon for Rule and RegularRule or an event icon for Event.
            // Bound shows the user and resource icons, and Resource shows only the resource icon.
            // Any other ManPlanType draws nothing.
            switch (mp)
            {
                case ManPlanType.Company:
                    g.DrawIcon(icoEvent, rcTemp);
                    break;
                case ManPlanType.ManPlanUser:
                    if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                    {
                        if (rc.Width > size.Width)
                        {
                            g.DrawIcon(icoEmp, rcTemp);
                        }
                    }

                    if (spType == SpellType.Rule || spType == SpellType.RegularRule)
                    {
                        if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                        {
                            if (rc.Width > size.Width * 2)
                            {
                                rcTemp.Offset(16, 1);
                                g.DrawIcon(icoSpellRep, rcTemp);
                            }
                        }

                    }
                    else if (spType == SpellType.Event)
                    {
                        if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                        {
                            if (rc.Width > size.Width * 2)
                            {
                                rcTemp.Offset(16, 1);
                                g.DrawIcon(icoEvent, rcTemp);

                            }
                        }
                    }
                    break;
                case ManPlanType.Bound:
                    if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                    {
                        if (rc.Width > size.Width)
                        {
                            g.DrawIcon(icoEmp, rcTemp);
                        }
                    }
                    if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                    {
                        if (rc.Width > size.Width * 2)
                        {
                            rcTemp.Offset(16, 1);
                            g.DrawIcon(icoRes, rcTemp);
                        }
                    }
                    break;
                case ManPlanType.Resource:
                    if (rcTemp.Location.Y + rcTemp.Height < rc.Location.Y + rc.Height)
                    {
                        if (rc.Width > size.Width)
                        {
                            g.DrawIcon(icoRes, rcTemp);
                        }
                    }
                    break;
            }
            icoRes.Dispose(); icoEmp.Dispose(); icoSpellRep.Dispose(); icoToMp.Dispose(); icoEvent.Dispose();
        }

        /// <summary>
        /// Draws the hour scale across the whole grid area: 25 horizontal lines and white labels
        /// from 00.00 to 24.00. Row height is the grid height divided by 24, for example 474 px
        /// gives 19.75 px per hour. This matches bookedSpell's scale of 474 / 1440 px per minute.
        /// </summary>
        private void drawCalHour(Graphics g, Rectangle rcHour)
        {
            LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(rcHour.Width, 0), Color.Gray, Color.White);
            Pen pen = new Pen(Brushes.Black);
            Pen penw = new Pen(Brushes.White);

            g.FillRectangle(brush, rcHour);

            float yOffset = rcHour.Y;
            float yRowHeight = (float)(rcHour.Height / 24f);
            for (int i = 0; i <= 24; i++)
            {
                // The last line is placed at the rectangle's height plus the 40 px header, which
                // is the grid's bottom edge, rather than at the accumulated offset.
                if (i == 24)
                    g.DrawLine(pen, 0, rcHour.Height + 40, rcHour.Width, rcHour.Height + 40);
                else
                    g.DrawLine(pen, 0, yOffset, rcHour.Width, yOffset);
                SizeF sz = g.MeasureString(i.ToString() + ".00", this.Font);
                // Hours below 10 get a leading zero so the labels line up, for example 7 becomes
                // 07.00.
                if (i < 10)
                    g.DrawString("0" + i.ToString() + ".00", this.Font, penw.Brush,
                                    rcHour.X + 5, yOffset);
                else
                    g.DrawString(i.ToString() + ".00", this.Font, penw.Brush,
                                    rcHour.X + 5, yOffset);
                yOffset += yRowHeight;
            }
        }

        private void drawWeekend(Graphics g, Rectangle rc)
        {
            int width = (int)(rc.Width / (nrOfDaysInMonth + 1));
            int height = 40;

            Rectangle rcWeek = new Rectangle(width * 6, height, rc.Width - (width * 6), (rc.Height - (height)));
            SolidBrush brush = new SolidBrush(Color.FromArgb(40, 255, 128, 0));
            g.FillRectangle(brush, rcWeek);
        }

        /// <summary>
        /// Dims the grid above the working day's start and below its end with semi-transparent
        /// white. The times come from StartMDI.settings in H:mm form and are split at the colon.
        /// Example: 07:30 on a 474 px grid is 450 minutes × 474 / 1440 ≈ 148 px, so the top band
        /// covers Y 40 to 188.
        /// </summary>
        private void drawSpellTime(Graphics g)
        {
            int width = (int)(this.Width / nrOfDaysInMonth);
            int height = 40;

            Rectangle rcHss = this.ClientRectangle;

            SolidBrush whiteSemiTransparentBrush = new SolidBrush(Color.FromArgb(125, 255, 255, 255));

            float temp = ((rcHss.Height - height) / 1440.0F);

            int fromHour = 0;
            int fromMin = 0;
            int toHour = 0;
            int toMin = 0;

            // An empty setting counts as 00:00. An empty start leaves no top band, and an empty
            // end makes the lower band cover the whole grid.
            if (StartMDI.settings.NormalSpellTimeFrom != "")
            {
                int tempInt = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.IndexOf(":"));
                fromHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(0, tempInt));
                fromMin = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(tempInt + 1, StartMDI.settings.NormalSpellTimeFrom.Length - tempInt - 1));
            }

            if (StartMDI.settings.NormalSpellTimeTo != "")
            {
                int tempInt = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.IndexOf(":"));
                toHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(0, tempInt));
                toMin = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(tempInt + 1, StartMDI.settings.NormalSpellTimeTo.Length - tempInt - 1));
            }
            int fromSpellMin = Convert.ToInt32(temp * ((fromHour * 60) + fromMin));
            int toSpellMin = Convert.ToInt32(temp * ((toHour * 60) + toMin));

            Rectangle rcSTart1 = new Rectangle(0, height, this.ClientRectangle.Width, fromSpellMin);
            g.FillRectangle(whiteSemiTransparentBrush, rcSTart1);

            // The lower band is given the full control height and simply runs past the bottom
            // edge.
            Rectangle rcSTart2 = new Rectangle(0, toSpellMin + height, this.ClientRectangle.Width, this.ClientRectangle.Height);
            g.FillRectangle(whiteSemiTransparentBrush, rcSTart2);
        }

        /// <summary>
        /// Lays out and draws every non-deleted spell, writing its on-screen rectangle into sp.Pos
        /// and sp.Size for the mouse handlers. The column comes from FromTime.Day alone, the top
        /// from FromTime's time of day, and the height from the duration, at (client height - 40) /
        /// 1440 px per minute. Blocks that overlap share their day column in equal slices.
        /// </summary>
        private void bookedSpell(Graphics g, ArrayList spell)
        {
            try
            {
                int width = (int)(this.ClientRectangle.Width / (nrOfDaysInMonth + 1));
                int height = 40; // header hieghts
                int nrOfOverlapping = 0;
                int overall = 0;
                int leftOverlaping = 0;
                int pos = 0;
                bool isOverlapping = false;
            
                // pos is the spell's 1-based rank among non-deleted entries, and the inner counter
                // gives the other spell's rank. Each overlapping spell earlier in the list adds to
                // leftOverlaping and pushes this block one slice to the right.
                foreach (clSpell sp in spell)
                {
                    if (sp.Status != SpellStatus.Deleted)
                    {
                        pos++;
                        leftOverlaping = 0;
                        // A spell always matches itself through the equal-start test, so overall
                        // starts at -1 and ends as the count of other overlapping spells.
                        overall = -1;
                        nrOfOverlapping = 0;
                        foreach (clSpell tempSpell in spell)
                        {
                            if (tempSpell.Status != SpellStatus.Deleted)
                            {
                                isOverlapping = false;
                                nrOfOverlapping++;

                                // The four tests compare full DateTimes, so spells on different
                                // days never overlap. They match a start inside the other spell,
                                // an end inside it, a span that begins before it and reaches past
                                // its start, or a shared start or end. Spells that merely touch,
                                // where one ends as the next starts, do not count.
                                if (sp.FromTime > tempSpell.FromTime && sp.FromTime < tempSpell.ToTime)
                                {
                                    isOverlapping = true;
                                }

                                if (sp.ToTime < tempSpell.ToTime && sp.ToTime > tempSpell.FromTime)
                                {
                                    isOverlapping = true;
                                }

                                if (sp.FromTime < tempSpell.FromTime && sp.ToTime > tempSpell.FromTime)
                                {
                                    isOverlapping = true;
                                }
                               
                                if ((sp.FromTime == tempSpell.FromTime) || (sp.ToTime == tempSpell.ToTime))
                                {
                                    isOverlapping = true;
                                }

                                if (isOverlapping)
                                {
                                    overall++;
                                    if (nrOfOverlapping < pos)
                                        leftOverlaping++;
                                }
                            }
                        }

                        // Example: a client height of 514 gives 474 / 1440 ≈ 0.329 px per minute.
                        // A spell from 08:00 to 10:00 then starts at 480 × 0.329 + 40 ≈ 198 px and
                        // is 120 × 0.329 ≈ 40 px tall.
                        float temp = (this.ClientRectangle.Height - height) / 1440.0F;
                        int y = Convert.ToInt32(temp * ((sp.FromTime.Hour * 60) + sp.FromTime.Minute)) + height;

                        TimeSpan span = (sp.ToTime.Subtract(sp.FromTime));

                        int tempWidth = 0;
                        int tempA = Convert.ToInt32(temp * ((sp.ToTime.Hour * 60) + sp.ToTime.Minute));

                        Rectangle reSpell;

                        // Column x = width - column width × (days in month - day + 1). Example:
                        // with a width of 772, 24 px columns and a 31-day month, day 31 starts at
                        // 748 and day 1 at 28, the right edge of the hour band.
                        if (overall == 0) // overlap none
                        {
                       
                            reSpell = new Rectangle
                                (
                                this.ClientRectangle.Width - (width * (nrOfDaysInMonth - sp.FromTime.Day + 1)),
                                (int)y,
                                width,
                                Convert.ToInt32(span.TotalMinutes * temp)
                                );

                            sp.Pos = new Point(this.ClientRectangle.Width - (width * (nrOfDaysInMonth - sp.FromTime.Day + 1)), ((int)y));
                            sp.Size = new SizeF(width, Convert.ToInt32(span.TotalMinutes * temp));
                        }
                        else
                        {
                            // Overlapping spells split the column into overall + 1 slices and take
                            // slice number leftOverlaping. Example: 08:00-10:00 listed before
                            // 09:00-11:00 on the same day. Each sees one overlap, so both get 24 /
                            // 2 = 12 px; the first sits at the column's left edge and the second
                            // 12 px to the right. Each spell counts only its own overlaps, so the
                            // slices in a chain of overlaps can differ in width.
                            tempWidth = (int)(width / (overall + 1));

                            reSpell = new Rectangle
                                (
                                this.ClientRectangle.Width - (width * (nrOfDaysInMonth - sp.FromTime.Day + 1)) + (tempWidth * leftOverlaping),
                                (int)y,
                                tempWidth,
                                Convert.ToInt32(span.TotalMinutes * temp)
                                );

                            sp.Pos = new Point(this.ClientRectangle.Width - (width * (nrOfDaysInMonth - sp.FromTime.Day + 1)) + (tempWidth  * leftOverlaping), ((int)y));
                            sp.Size = new SizeF(tempWidth, Convert.ToInt32(span.TotalMinutes * temp));
                        }
                        // The fill always goes at the computed place. For a dragged spell, only
                        // the red frame, the icons and the time box below follow the cursor.
                        g.FillRectangle(new SolidBrush(sp.BgColor), reSpell);

                        // The selected spell gets a red frame and, unlike other blocks, no text.
                        // While it is dragged, its rectangle moves to the cursor minus the grab
                        // offset and shows the drop times.
                        if (sp.TmpId == objId && sp.SpellType == objType)
                        {
                            if (objId != 0)
                            {
                                if (isDraging == true)
                                {
                                    reSpell.X = Convert.ToInt32(mousePoint.X) - diffX;
                                    reSpell.Y = Convert.ToInt32(mousePoint.Y) - diffY;
                                    selectedObject = true;
                                    drawSpellInfo(g, ref reSpell, sp, isDraging, selectedObject);
                                }
                                ControlPaint.DrawBorder(g, reSpell, Color.Red, ButtonBorderStyle.Solid);
                            }
                        }
                        else
                        {
                            selectedObject = false;
                            ControlPaint.DrawBorder3D(g, reSpell, Border3DStyle.RaisedOuter);
                            drawSpellInfo(g, ref reSpell, sp, isDraging, selectedObject);
                        }

                        drawIcon(g, ref reSpell, sp.MpType, sp.SpellType, sp.ResId, sp.EmpId);
                        SpellIsChanged(this, null);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, lang.getLngString(1144, StartMDI.settings.Language) + " MonthlyCalender - bookedSpell", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
        }

        /// <summary>
        /// Each size change repaints so that the columns and the minute scale follow the new size.
        /// </summary>
        private void MonthlyCalendar_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Lets the host repaint after changing activeDate or the spell list.
        /// </summary>
        public void fillCal()
        {
            this.Invalidate();
        }

        /// <summary>
        /// A left press snapshots arSpell for undo before anything can move. The first live spell
        /// whose last painted rectangle holds the cursor becomes the grabbed spell, its grab offset
        /// is stored, and the handler returns without repainting. With no hit, objId ends at 0 and
        /// the control repaints.
        /// </summary>
        private void MonthlyCalendar_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
              
                    if (e.Button == MouseButtons.Left)
                    {
                        createUndoBackup();
                    }

                foreach (clSpell sp in arSpell)
                {
                    if (sp.Status != SpellStatus.Deleted)
                    {
                        // objId is cleared before each spell is tested. With no live spells at all
                        // it therefore keeps its previous value.
                        objId = 0;

                        RectangleF rc = new RectangleF(sp.Pos, sp.Size);

                        if (rc.Contains(e.Location))
                        {
                            diffX = Convert.ToInt32(e.X) - Convert.ToInt32(sp.Pos.X);
                            diffY = Convert.ToInt32(e.Y) - Convert.ToInt32(sp.Pos.Y);
                            objId = sp.TmpId;
                            objType = sp.SpellType;
                            return;
                        }

                    }
                }
                this.Invalidate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " MonthlyCalendar - MonthlyCalendar_MouseDown", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        
        /// <summary>
        /// A release after a drag drops or copies the dragged spell. Any other release selects the
        /// spell under the cursor and, on a right click, opens the spell menu or the calendar menu.
        /// Both paths end by clearing isDraging, repainting and taking the redo snapshot.
        /// </summary>
        private void MonthlyCalendar_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ucEmployee emp = new ucEmployee();
                ucResourses res = new ucResourses();
                
                if (isDraging)
                {
                   foreach (clSpell sp in arSpell)
                    {
                        if (sp.Status != SpellStatus.Deleted)
                        {
                            if (objId == sp.TmpId && objType == sp.SpellType)
                            {
                                string temp1 = "";
                                string temp2 = "";

                                // The duration is kept so that only the start comes from the drop
                                // point; the new ToTime is FromTime plus this span.
                                TimeSpan ts = new TimeSpan();
                                ts = sp.ToTime - sp.FromTime;

                                Point p = new Point();
                                p.X = (e.Location.X - diffX);
                                p.Y = (e.Location.Y - diffY);

                                // temp1 receives the start for the block's top-left corner as
                                // yyyy-MM-dd HH:mm, which Convert.ToDateTime parses back. Example:
                                // with 24 px columns and 474 px of grid, a top-left corner at
                                // (100, 188) becomes the 4th of the month at 07:30.
                                getDateAndTimeFromPos(p, ref temp1, ref temp2);

                                // With exactly Ctrl held and no other modifier, the drop makes a
                                // copy and leaves the original in place. The copy takes a TmpId
                                // one above the largest in the list, a fresh Id from
                                // clSpell.getNextSpellId and the status Added.
                                if (Control.ModifierKeys == Keys.Control)
                                {
                                    // This field list is repeated in undo, redo and both snapshot
                                    // methods. A new clSpell field has to be added in each place,
                                    // or it is lost on copy and on undo.
                                    clSpell tempspell = new clSpell();
                                    tempspell.TmpId = arSpell.Cast<clSpell>().Max(other => other.TmpId) + 1;
                                    tempspell.Id = clSpell.getNextSpellId();
                                    tempspell.Pos = e.Location;
                                    tempspell.FromTime = Convert.ToDateTime(temp1);
                                    tempspell.ToTime = Convert.ToDateTime(temp1);
                                    tempspell.ToTime = tempspell.ToTime.Add(ts);
                                    tempspell.Size = sp.Size;
                                    tempspell.BgColor = sp.BgColor;
                                    tempspell.Status = SpellStatus.Added;
                                    tempspell.SpellName = sp.SpellName;
                                    tempspell.ResourseName = sp.ResourseName;
                                    tempspell.Customer = sp.Customer;
                                    tempspell.Comment = sp.Comment;
                                    tempspell.ComId = sp.ComId;
                                    tempspell.ResId = sp.ResId;
                                    tempspell.EmpId = sp.EmpId;
                                    tempspell.CustId = sp.CustId;

                                    tempspell.Break1FromTime = sp.Break1FromTime;
                                    tempspell.Break2FromTime = sp.Break2FromTime;
                                    tempspell.Break3FromTime = sp.Break3FromTime;
                                    tempspell.Break4FromTime = sp.Break4FromTime;

                                    tempspell.Break1ToTime = sp.Break1ToTime;
                                    tempspell.Break2ToTime = sp.Break2ToTime;
                                    tempspell.Break3ToTime = sp.Break3ToTime;
                                    tempspell.Break4ToTime = sp.Break4ToTime;

                                    tempspell.SpellType = sp.SpellType;
                                    tempspell.MpType = sp.MpType;

                                    arSpell.Add(tempspell);

                                    int cprString = arSpell.Count;

                                    isDirty(this, null);
                                    SpellIsChanged(this, null);
                                    // Leaving the loop here is required: arSpell has just grown,
                                    // and continuing the foreach would throw
                                    // InvalidOperationException.
                                    break;
                                }
                                else
                                {
                                    sp.Pos = e.Location;
                                    sp.FromTime = Convert.ToDateTime(temp1);
                                    sp.ToTime = Convert.ToDateTime(temp1);
                                    sp.ToTime = sp.ToTime.Add(ts);
                                    // A spell still marked Added stays Added, and an Unchanged or
                                    // Updated spell becomes Updated.
                                    if (sp.Status != SpellStatus.Added) { sp.Status = SpellStatus.Updated; }

                                    isDirty(this, null);
                                    SpellIsChanged(this, null);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No drag: every live spell under the cursor is selected in turn, with no
                    // break. objId ends on the last hit, and SpellIsSelected fires for each hit.
                    bool foundMatch = false;
                    foreach (clSpell sp in arSpell)
                    {
                        if (sp.Status != SpellStatus.Deleted)
                        {
                            RectangleF rc = new RectangleF(sp.Pos, sp.Size);

                            if (rc.Contains(e.Location))
                            {
                               
                                foundMatch = true;
                                objId = sp.TmpId;
                                // objDate lets the delete and comment menus find this exact
                                // occurrence of a Rule spell.
                                objDate = sp.FromTime;

                                if (e.Button == MouseButtons.Right)
                                {
                                    contextMenuStrip1.Visible = true;
                                    Point pScreen = this.PointToScreen(e.Location);
                                    contextMenuStrip1.Show(pScreen);
                                }

                                isDraging = false;
                                SpellIsSelected(this, sp);
                            }
                        }
                    }
                    // A right click on empty grid opens the menu for print preview, printing,
                    // saving and using templates.
                    if (foundMatch == false)
                    {
                        if (e.Button == MouseButtons.Right)
                        {
                            contextMenuStrip2.Visible = true;
                            Point pScreen = this.PointToScreen(e.Location);
                            contextMenuStrip2.Show(pScreen);
                        }
                    }
                }
                isDraging = false;

                this.Invalidate();

                // The redo snapshot is taken after every release, whether or not anything changed,
                // so redo() returns to the state left by the latest release.
                createRedoBackup();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + "  MonthlyCalendar - MonthlyCalendar_MouseUp", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// With the left button down and a spell grabbed, it moves a Normal spell and refuses Rule
        /// and Event spells with a message. Other types only get the move cursor. With any other
        /// button state it updates the cursor and tooltip for the spell under the mouse. Both paths
        /// repaint on every move.
        /// </summary>
        private void MonthlyCalendar_MouseMove(object sender, MouseEventArgs e)
        {
            string toolTipString = "";
            try
            {
                String title;
                MessageBoxButtons buttons;
                String title1;
                MessageBoxButtons buttons1;
                bool foundMatch;

                if (e.Button == MouseButtons.Left)
                {
                    if (objId != 0)
                    {
                        foreach (clSpell sp in arSpell)
                        {
                            if (sp.Status != SpellStatus.Deleted)
                            {
                                if (sp.TmpId == objId && sp.SpellType == objType)
                                {

                                    this.Cursor = Cursors.SizeAll;
                                    if (sp.SpellType == SpellType.Normal)
                                    {
                                        // isDraging is what lets MouseUp treat the release as a
                                        // drop, and mousePoint is what bookedSpell draws the
                                        // moving block from.
                                        isDraging = true;
                                        sp.Pos = ((PointF)e.Location);
                                        mousePoint = e.Location;
                                    }
                                    else if (sp.SpellType == SpellType.Rule )
                                    {
                                        // The flag keeps several matching entries from each
                                        // showing the box during one pass; it is cleared after the
                                        // loop.
                                        if (alreadyAsktForDelete == false)
                                        {
                                            title = lang.getLngString(1161, StartMDI.settings.Language);//"Du kan inte ändra ett återkommande pass";
                                            String title2 = lang.getLngString(1162, StartMDI.settings.Language);//"Information";
                                            buttons = MessageBoxButtons.OK;
                                            this.result = MessageBox.Show(title, title2, buttons);
                                            alreadyAsktForDelete = true;
                                        }
                                    }
                                    else if (sp.SpellType == SpellType.Event)
                                    {
                                        if (alreadyAsktForDelete == false)
                                        {
                                            title = lang.getLngString(1319, StartMDI.settings.Language);//"Du kan inte ändra ett manplan event";

                                            String title2 = lang.getLngString(1162, StartMDI.settings.Language);//"Information";
                                            buttons = MessageBoxButtons.OK;
                                            this.result = MessageBox.Show(title, title2, buttons);
                                            alreadyAsktForDelete = true;
                                        }
                                    }
                                }
                            }
                        }
                        alreadyAsktForDelete = false;
                    }
                }
                else
                {
                    foundMatch = false;
                    foreach (clSpell sp in arSpell)
                    {
                        if (sp.Status != SpellStatus.Deleted)
                        {
                            // objId is reset for each spell tested, so any mouse movement without
                            // a button clears the selection, except while the spell's menu is open
                            // (Mono sends a move after the click). Only a click in MouseUp sets it
                            // again.
                            if (!contextMenuStrip1.Visible) objId = 0;
                            RectangleF rc = new RectangleF(sp.Pos, sp.Size);
                            if (rc.Contains(e.Location))
                            {
                                this.Cursor = Cursors.Hand;
                                // The tooltip lists the spell name, start date and time, end date
                                // and time, resource, customer and comment, with labels from lang
                                // and dates as yy-MM-dd.
                                toolTipString = lang.getLngString(1070, StartMDI.settings.Language) + ":" + sp.SpellName.Trim() + "\n" + lang.getLngString(1006, StartMDI.settings.Language) + ":" + sp.FromTime.ToString("yy-MM-dd").Trim()
                                    + "\n" + "kl: " + sp.FromTime.ToString("HH:mm") + "\n\n" + lang.getLngString(1007, StartMDI.settings.Language) + ":" + sp.ToTime.ToString("yy-MM-dd").Trim() + "\n" 
                                    + "kl: " + sp.ToTime.ToString("HH:mm") + "\n\n" + lang.getLngString(1129, StartMDI.settings.Language) + ":" + sp.ResourseName.ToString().Trim() + "\n"
                                   + lang.getLngString(1128, StartMDI.settings.Language) + ":" + sp.Customer.ToString().Trim() + "\n" +"Info:" + sp.Comment.ToString().Trim() + "\n" ;
                                foundMatch = true;
                                break;
                            }
                            else
                            {
                                this.Cursor = Cursors.Default;
                            }

                        }
                        // This line runs only when the loop continues, so a match survives only
                        // through the break above. A pass that ends on a non-matching spell leaves
                        // foundMatch false.
                        foundMatch = false;
                    }
                    if (foundMatch)
                    {
                        // The tooltip shows only when ShowInfoBoxInCalender is on. Moving off
                        // every block deactivates and empties it.
                        if (showInfoBoxInCalender == true)
                        { 
                            toolTip2.Show(toolTipString, this);
                            toolTip2.Active = true;
                        }
                    }
                    else
                    {
                        toolTip2.Active = false;
                        toolTip2.SetToolTip(this, "");
                    }
                }

                // A full repaint on every move keeps the dragged block and its time box under the
                // cursor.
                this.Invalidate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + "  DailyCalendar - DailyCalendar_MouseMove", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        
        /// <summary>
        /// Deletes the selected spell according to its type. A Normal spell is marked Deleted, or
        /// removed from the list if it has any other status than Updated or Unchanged. A Rule
        /// occurrence opens a dialog that deletes all occurrences, those from this date on, or only
        /// this one. An Event asks once for confirmation, is deleted remotely and locally, and is
        /// marked Deleted.
        /// </summary>
        private void CalenderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // i follows the foreach position and counts deleted entries too, so RemoveAt(i)
            // removes the current item.
            int i = 0;
            try
            {

                foreach (clSpell sp in arSpell)
                {
                    if (sp.Status != SpellStatus.Deleted)
                    {
                        if (objId == sp.TmpId && sp.SpellType == SpellType.Normal)
                        {
                            isDirty(this, null);

                            if (sp.Status == SpellStatus.Updated || sp.Status == SpellStatus.Unchanged)
                            {
                                sp.Status = SpellStatus.Deleted;
                            }
                            else
                            {
                                arSpell.RemoveAt(i);
                                // The break is required after RemoveAt because the list has
                                // changed under the running foreach.
                                break;
                            }
                        }
                        else if (objId == sp.TmpId && sp.SpellType == SpellType.Rule)
                        {
                            // Only the occurrence clicked last (objDate) opens the dialog, and the
                            // flag keeps it to one dialog per click.
                            if (sp.FromTime == objDate)
                            {
                                if (alreadyAsktForDelete == false)
                                {
                                    se.alvotix.FreeManPlan.UserControls.dlgDeleteSpell dlg = new se.alvotix.FreeManPlan.UserControls.dlgDeleteSpell();

                                    DialogResult result = dlg.ShowDialog();
                                    if (result == DialogResult.OK)
                                    {
                                        clRepSpell rp = new clRepSpell();
                                        
                                        if (dlg.rbDelAll.Checked == true)
                                        {
                                            rp.delRepSpell(sp.Id);
                                            // Every local Rule entry with the same Id is marked
                                            // Deleted, so the view drops them at once.
                                            foreach (clSpell tempSp in arSpell)
                                            {
                                                if (sp.Id == tempSp.Id && tempSp.SpellType == SpellType.Rule)
                                                {
                                                    tempSp.Status = SpellStatus.Deleted;
                                                }
                                            }
                                        }
                                        else if (dlg.rbDelRuleFromThisDate.Checked == true)
                                        {
                                            rp.endRepSpellFromThisDay(sp);
                                            foreach (clSpell tempSp in arSpell)
                                            {
                                                // Occurrences starting at or after the clicked one
                                                // are marked Deleted. With the 10th clicked, the
                                                // 10th and later go and earlier ones stay.
                                                if (sp.Id == tempSp.Id && tempSp.SpellType == SpellType.Rule && tempSp.FromTime >= sp.FromTime)
                                                {
                                                    tempSp.Status = SpellStatus.Deleted;
                                                }
                                            }
                                        }
                                        else if (dlg.rbDelForThisDay.Checked == true)
                                        {
                                            rp.delRepSpellForThisDay(sp);
                                            sp.Status = SpellStatus.Deleted;
                                        }
                                    }
                                    dlg.closeDialog();
                                    alreadyAsktForDelete = true;
                                }
                            }
                        }
                        else if (objId == sp.TmpId && sp.SpellType == SpellType.Event)
                        {
                            // Events whose MpType is ManPlanUser are refused with a notice, and
                            // the handler returns at once.
                            if (sp.MpType == ManPlanType.ManPlanUser)
                            {
                                MessageBox.Show(lang.getLngString(1318, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            if (alreadyAsktForDelete == false)
                            {
                                string title = lang.getLngString(1285, StartMDI.settings.Language);
                                String caption = lang.getLngString(1116, StartMDI.settings.Language);
                                MessageBoxButtons buttons = MessageBoxButtons.YesNo;

                                this.result = MessageBox.Show(title, caption, buttons);
                                alreadyAsktForDelete = true;
                            }

                            // The stored answer is reused for any further matching Event entries
                            // in the same pass.
                            if (this.result == DialogResult.Yes)
                            {
                                se.alvotix.FreeManPlan.Communicator.Messages msg = new se.alvotix.FreeManPlan.Communicator.Messages();
                                clEvent ev = new clEvent();

                                // delEvent reports failure through its return value and webresult.
                                // An Exception error shows its text; any other error shows the
                                // localized string numbered webresult.res.
                                bool isDeleted = msg.delEvent(sp.ComId,sp.Id,ref webresult);
                                if (isDeleted == false)
                                {
                                    if (webresult.err == ErrorType.Exception)
                                    {
                                        MessageBox.Show(webresult.msg, lang.getLngString(1144, StartMDI.settings.Language) + " btnAddNeed_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                    else
                                    {
                                        MessageBox.Show(lang.getLngString(webresult.res, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }

                                // The local delete and the Deleted mark are applied whether or not
                                // the remote call succeeded.
                                ev.delEvent(sp.Id);
                                sp.Status = SpellStatus.Deleted;
                            }

                        }
                    }
                    i++;
                }
                alreadyAsktForDelete = false;
                this.Invalidate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " MonthlyCalendar - CalenderToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Converts a client point to a start date and time string in yyyy-MM-dd HH:mm form. X
        /// picks the day by integer division by the column width, counted from the first of the
        /// month. Y minus the 40 px header, divided by px per minute, gives minutes from midnight.
        /// If an exception occurs, a message box shows and both ref strings keep their incoming
        /// values.
        /// </summary>
        private void getDateAndTimeFromPos(Point e, ref string strfrom, ref string strto)
        {
            try
            {

                TimeSpan ts = new TimeSpan();
                DateTime f = DateTime.Now;
                DateTime t = DateTime.Now;
                DateTime monthBegin = new DateTime();
                DateTime monthEnd = new DateTime();
                cal.getDatesInMonth(activeDate, ref monthBegin, ref monthEnd);

                int res;
                int height;
                float temp;
                Point p;

                Rectangle rc = this.ClientRectangle;

                // This is integer division: with 24 px columns, X 0-23 is index 0 and 24-47 is
                // index 1. AddDays(day - 1) then maps index 4 (X 96-119) to the 4th of the month.
                res = Convert.ToInt32(rc.Width / (nrOfDaysInMonth + 1));
                height = 40;
                // Uses the same minutes-to-pixels scale as bookedSpell: (height - 40) / 1440.
                temp = ((this.Height - height) / 1440.0F);

                p = new Point(e.X, e.Y);

                Point point;
                point = p;

                int day = Convert.ToInt32((point.X / res)); //Vilken dag det är i månaden

                // Math.Truncate drops the fraction: 449.6 minutes is 7.49 hours, so the hour is 7.
                // An hour above 24 rolls over to the next day, and a negative hour to the previous
                // day.
                int tempHour = Convert.ToInt32(Math.Truncate(((point.Y - height) / temp) / 60.0F));
                if (tempHour > 24)
                {
                    day++;
                    tempHour -= 24;
                }
                if (tempHour < 0)
                {
                    day--;
                    tempHour += 24;
                }

                int hour = tempHour + Convert.ToInt32(ts.Hours);
                // Minutes are rounded, not truncated: 449.6 % 60 = 29.6 becomes 30, giving 07:30.
                int min = Convert.ToInt32(((point.Y - height) / temp) % 60);
                int min2 = Convert.ToInt32(ts.Minutes);

                // Snapping rounds to quarter hours. Minutes 0-7 become :00, 8-22 become :15, 23-37
                // become :30, 38-51 become :45, and 52 or more move to the next hour at :00, so
                // 07:53 becomes 08:00.
                if (StartMDI.settings.SnapToGrid == true)
                {
                    if (min >= 52 || min <= 7)
                    {
                        if (min >= 52)
                        {
                            tempHour++;
                            hour = tempHour + 2;
                        }
                        min = 0;

                    }

                    if (min > 7 && min <= 22)
                    {
                        min = 15;
                    }

                    if (min > 22 && min <= 37)
                    {
                        min = 30;
                    }

                    if (min > 37 && min <= 51)
                    {
                        min = 45;
                    }
                }

                string str1 = "";
                string str2 = "";

                if (tempHour < 10)
                { str1 = "0" + tempHour.ToString(); }
                else
                { str1 = tempHour.ToString(); }

                if(min <10)
                {str2 = "0" + min.ToString();}
                else
                { str2 = min.ToString(); }

                string str3 = "";
                string str4 = "";

                if (hour < 10)
                { str3 = "0" + hour.ToString(); }
                else
                { str3 = hour.ToString(); }

                if (min < 10)
                { str4 = "0" + min2.ToString(); }
                else
                { str4 = min2.ToString(); }
                // monthBegin comes from cal.getDatesInMonth for activeDate's month, and day index
                // 1 is its first day.
                string firstDate = monthBegin.AddDays(day - 1).ToString("yyyy-MM-dd") + " " + str1 + ":" + str2;
                string lastDate = monthBegin.AddDays(day - 1).ToString("yyyy-MM-dd") + " " + str3 + ":" + str4;

                strfrom = firstDate;
                strto = lastDate;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " MonthlyCalendar - getDateAndTimeFromPos", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// For the first match, raises the change event that fits the selected spell's type
        /// (ChangeSpell for Normal, ChangeRepSpell for Rule, ChangeEvent for Event), then repaints.
        /// </summary>
        private void ändraToolStripMenuItem_Click(object sender, EventArgs e)
        {

            foreach (clSpell sp in arSpell)
            {
                if (sp.Status != SpellStatus.Deleted)
                {
                    if (objId == sp.TmpId && sp.SpellType == SpellType.Normal)
                    {
                        ChangeSpell(this, sp);
                        break;
                    }
                    else if (objId == sp.TmpId && sp.SpellType == SpellType.Rule)
                    {
                        ChangeRepSpell(this, sp);
                        break;
                    }
                    else if (objId == sp.TmpId && sp.SpellType == SpellType.Event)
                    {
                        ChangeEvent(this, sp);
                        break;
                    }
                }
            }

            this.Invalidate();
        }

        /// <summary>
        /// Raises ShowProperies for the selected spell only when it is Normal. For other types it
        /// does nothing but repaint.
        /// </summary>
        private void egenskaperToolStripMenuItem_Click(object sender, EventArgs e)
        {

            foreach (clSpell sp in arSpell)
            {
                if (sp.Status != SpellStatus.Deleted)
                {
                    if (objId == sp.TmpId && sp.SpellType == SpellType.Normal)
                    {
                        ShowProperies(this, sp);
                        break;
                    }
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Prints the month in the top half of the page margins, in the same layer order as Paint,
        /// with columns computed from the margin width. The spells are then listed as text lines
        /// below the grid.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Rectangle m_Rect = e.MarginBounds;
            // Half the margin height holds the grid. The lower half takes the text lines that
            // printBookedSpell writes, starting 20 px below the grid.
            m_Rect.Height = m_Rect.Height / 2;
            LinearGradientBrush brush = new LinearGradientBrush(new Point(e.MarginBounds.X, e.MarginBounds.Y), new Point(e.MarginBounds.X + m_Rect.Width, e.MarginBounds.Y + m_Rect.Height), Color.DarkGray, Color.White);

            Pen pen = new Pen(Brushes.Black);
            e.Graphics.FillRectangle(brush, m_Rect);

            // Draws the side for hours
            Rectangle rcHour = new Rectangle(0, 40, m_Rect.Width, m_Rect.Height - 40);
            printCalHour(e, m_Rect);

            int width = (int)(m_Rect.Width / (nrOfDaysInMonth + 1));
            int height = 40;
            e.Graphics.DrawRectangle(pen, m_Rect);
            // Unlike Paint, the first header goes straight into the rightmost column and day
            // starts on the month's last day, so n passes cover the month. Example: an activeDate
            // of 15 March plus 31 - 15 = 16 days gives 31 March.
            Rectangle rc = new Rectangle(m_Rect.Width + e.MarginBounds.X - width, e.MarginBounds.Y, width, height);
            DateTime day = activeDate.AddDays((nrOfDaysInMonth - activeDate.Day));

            for (int i = nrOfDaysInMonth; i > 0; i--)
            {
                e.Graphics.DrawLine(pen, rc.X, e.MarginBounds.Y + height, rc.X, m_Rect.Height  + e.MarginBounds.Y);

                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
                {
                    printCalHeaders(e, ref rc, day.Date.ToString("dd"));
                }
                else
                {
                    printWeekend(e, ref rc, day.Date.ToString("dd"));
                }

                day = day.AddDays(-1);
            }

            if (showNormalSpellTimeInCalendar)
            {
                printSpellTime(e, m_Rect);
            }
            if (arSpell != null)
            {
                printBookedSpell(e, m_Rect, arSpell);
            }
        }

        /// <summary>
        /// Uses the same overlap layout as bookedSpell, but inside the printed grid and offset by
        /// the page margins. Each unselected spell is also listed as a text line starting at
        /// pFooter. Page coordinates are written into sp.Pos and sp.Size and stay there until the
        /// next screen paint.
        /// </summary>
        private void printBookedSpell(System.Drawing.Printing.PrintPageEventArgs g, Rectangle r, ArrayList spell)
        {
            try
            {
                PointF pFooter = new PointF();
                pFooter.X = g.MarginBounds.X;
                pFooter.Y = r.Height + 20 + g.MarginBounds.Y;

                int width = (int)(r.Width / (nrOfDaysInMonth + 1));
                int height = 40;
                int nrOfOverlapping = 0;
                int overall = 0;
                int leftOverlaping = 0;
                int pos = 0;
                bool isOverlapping = false;

                // Sort reorders the shared arSpell in place using clSpell's own comparison. From
                // then on the list order follows that sort, and so does which of several
                // overlapping blocks sits furthest left on screen.
                spell.Sort();

                foreach (clSpell sp in spell)
                {
                    if (sp.Status != SpellStatus.Deleted)
                    {
                        pos++;
                        leftOverlaping = 0;
                        overall = -1;
                        nrOfOverlapping = 0;
                        foreach (clSpell tempSpell in spell)
                        {
                            if (tempSpell.Status != SpellStatus.Deleted)
                            {
                                isOverlapping = false;
                                nrOfOverlapping++;

                                if (sp.FromTime > tempSpell.FromTime && sp.FromTime < tempSpell.ToTime)
                                {
                                    isOverlapping = true;
                                }

                                if (sp.ToTime < tempSpell.ToTime && sp.ToTime > tempSpell.FromTime)
                                {
                                    isOverlapping = true;
                                }

                                if (sp.FromTime < tempSpell.FromTime && sp.ToTime > tempSpell.FromTime)
                                {
                                    isOverlapping = true;
                                }

                                if ((sp.FromTime == tempSpell.FromTime) || (sp.ToTime == tempSpell.ToTime))
                                {
                                    isOverlapping = true;
                                }

                                if (isOverlapping)
                                {
                                    overall++;
                                    if (nrOfOverlapping < pos)
                                        leftOverlaping++;
                                }

                            }
                        }

                        // The vertical scale here is the printed grid height minus the 40 px
                        // header, divided by 1440 minutes.
                        float temp = (r.Height - height) / 1440.0F;
                        int y = Convert.ToInt32(temp * ((sp.FromTime.Hour * 60) + sp.FromTime.Minute)) + height;
                        
                        TimeSpan span = (sp.ToTime.Subtract(sp.FromTime));

                        int tempWidth = 0;
                        int tempA = Convert.ToInt32(temp * ((sp.ToTime.Hour * 60) + sp.ToTime.Minute));

                        Rectangle reSpell;

                        if (overall == 0) // overlap none
                        {
                            reSpell = new Rectangle
                                (
                                r.Width + g.MarginBounds.X - (width * (nrOfDaysInMonth - sp.FromTime.Day + 1)),
                                (int)y + g.MarginBounds.Y,
                                width,
                                Convert.ToInt32(span.TotalMinutes * temp)
                                );
                            sp.Pos = new Point(r.Width + g.MarginBounds.X - (width * (nrOfDaysInMonth - sp.FromTime.Day + 1)), ((int)y) + g.MarginBounds.Y);

                            sp.Size = new SizeF(width, Convert.ToInt32(span.TotalMinutes * temp));
                        }
                        else
                        {
                            tempWidth = (int)(width / (overall + 1));

                            reSpell = new Rectangle
                                (
                                r.Width + g.MarginBounds.X - (width * (nrOfDaysInMonth - sp.FromTime.Day + 1)) + (tempWidth * leftOverlaping),
                                (int)y + g.MarginBounds.Y,
                                tempWidth,
                                Convert.ToInt32(span.TotalMinutes * temp)
                                );
                            sp.Pos = new Point(r.Width + g.MarginBounds.X - (width * (nrOfDaysInMonth - sp.FromTime.Day + 1)) + (tempWidth * leftOverlaping), ((int)y) + g.MarginBounds.Y);
                            sp.Size = new SizeF(tempWidth, Convert.ToInt32(span.TotalMinutes * temp));
                        }

                        g.Graphics.FillRectangle(new SolidBrush(sp.BgColor), reSpell);

                        if (sp.TmpId == objId && sp.SpellType == objType)
                        {
                            if (objId != 0)
                            {
                                if (isDraging == true)
                                {
                                    reSpell.X = Convert.ToInt32(mousePoint.X) - diffX;
                                    reSpell.Y = Convert.ToInt32(mousePoint.Y) - diffY;
                                    selectedObject = true;
                                    printSpellInfo(g, ref pFooter, sp);
                                }
                                ControlPaint.DrawBorder(g.Graphics, reSpell, Color.Red, ButtonBorderStyle.Solid);
                            }
                        }
                        else
                        {
                            selectedObject = false;
                            ControlPaint.DrawBorder3D(g.Graphics, reSpell, Border3DStyle.RaisedOuter);
                            // Each call moves pFooter down by one text line.
                            printSpellInfo(g, ref pFooter, sp);
                        }

                        drawIcon(g.Graphics, ref reSpell, sp.MpType, sp.SpellType, sp.ResId, sp.EmpId);
                        SpellIsChanged(this, null);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, lang.getLngString(1144, StartMDI.settings.Language) + " MonthlyCalender - bookedSpell", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
        }

        /// <summary>
        /// Dims the hours outside the working day on the printed grid, parsing the
        /// StartMDI.settings times the same way as drawSpellTime.
        /// </summary>
        private void printSpellTime(PrintPageEventArgs g, Rectangle r)
        {
            int width = (int)(r.Width / nrOfDaysInMonth);
            int height = 40;

            float temp = ((r.Height - height) / 1440.0F);

                int fromHour = 0;
                int fromMin = 0;
                int toHour = 0;
                int toMin = 0;

                if (StartMDI.settings.NormalSpellTimeFrom != "")
                {
                    int tempInt = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.IndexOf(":"));
                    fromHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(0, tempInt));
                    fromMin = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(tempInt + 1, StartMDI.settings.NormalSpellTimeFrom.Length - tempInt - 1));
                }

                if (StartMDI.settings.NormalSpellTimeTo != "")
                {
                    int tempInt = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.IndexOf(":"));
                    toHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(0, tempInt));
                    toMin = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(tempInt + 1, StartMDI.settings.NormalSpellTimeTo.Length - tempInt - 1));
                }
                int fromSpellMin = Convert.ToInt32(temp * ((fromHour * 60) + fromMin));
                int toSpellMin = Convert.ToInt32(temp * ((toHour * 60) + toMin));
            Rectangle rcHour=new Rectangle();
            Rectangle rcHour2=new Rectangle();
                rcHour = new Rectangle(g.MarginBounds.X, height + g.MarginBounds.Y, r.Width + g.MarginBounds.Y, fromSpellMin);
                g.Graphics.FillRectangle( new SolidBrush(Color.FromArgb( 125, 255, 255,255)), rcHour );

                rcHour2 = new Rectangle(g.MarginBounds.X, toSpellMin + height + g.MarginBounds.Y, r.Width + g.MarginBounds.X, r.Height + g.MarginBounds.Y);
                g.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(125, 255, 255, 255)), rcHour2);
        }
       
        /// <summary>
        /// Draws the printed header cell for a weekend day with a red caption. It then shifts rc
        /// one column left by margin width / (n + 1), the column width used on the page.
        /// </summary>
        private void printWeekend(PrintPageEventArgs g, ref Rectangle rc, string caption)
        {
            Rectangle m_temp = g.MarginBounds;
            // new Point(int) takes X from the low 16 bits and Y from the high 16 bits, so a margin
            // top of 100 gives the point (100, 0) as the gradient start.
            LinearGradientBrush brush = new LinearGradientBrush(new Point(m_temp.Top), new Point(g.MarginBounds.X, g.MarginBounds.Y), Color.DarkBlue, Color.White);

            g.Graphics.FillRectangle(brush, rc);
            ControlPaint.DrawBorder(g.Graphics, rc, Color.Black, ButtonBorderStyle.Solid);


            SizeF sz = g.Graphics.MeasureString(caption, this.Font);
            g.Graphics.DrawString(caption, this.Font, Brushes.Red, rc.X + (rc.Width - sz.Width) / 2, rc.Height / 2 - sz.Height / 2 + g.MarginBounds.X);

            rc.Offset((g.MarginBounds.Width / (nrOfDaysInMonth + 1)) * (-1), 0);
        }

        /// <summary>
        /// Writes one text line for a spell: start date and time, end time, then name, resource,
        /// customer and comment separated by spaces. rc is moved down by the measured height so the
        /// caller's footer position advances.
        /// </summary>
        private void printSpellInfo(System.Drawing.Printing.PrintPageEventArgs g, ref PointF rc, clSpell sp)
        {
            string str;
            str = sp.FromTime.ToString("yyyy-MM-dd HH:mm") + " - " + sp.ToTime.ToString("HH:mm") + "     " + sp.SpellName + "     " + sp.ResourseName + "     " + sp.Customer + "     " + sp.Comment;
            SizeF sz = g.Graphics.MeasureString(str, this.Font);
            g.Graphics.DrawString(str, this.Font, Brushes.Black, rc);
            rc.Y = rc.Y + sz.Height;
        }

        private void printHeader(System.Drawing.Printing.PrintPageEventArgs g)
        {
            String str = lang.getLngString(1159, StartMDI.settings.Language);
            Font font = new Font("", 16);
            SizeF sz = g.Graphics.MeasureString(str, font);
            g.Graphics.DrawString(str, font, Brushes.Black, g.MarginBounds.X, g.MarginBounds.Y - 30);
        }

        /// <summary>
        /// Draws the printed header cell for a weekday; it is the same as printWeekend but with a
        /// black caption.
        /// </summary>
        private void printCalHeaders(PrintPageEventArgs g, ref Rectangle rc, string caption)
        {
            Rectangle m_temp = g.MarginBounds;
            LinearGradientBrush brush = new LinearGradientBrush(new Point(m_temp.Top), new Point(g.MarginBounds.X, g.MarginBounds.Y), Color.DarkBlue, Color.White);

            g.Graphics.FillRectangle(brush, rc);
            ControlPaint.DrawBorder(g.Graphics, rc, Color.Black, ButtonBorderStyle.Solid);

            //Mäter storleken på textsträngen för att på det sättet
            // få fram i vilken position som strängen ska ritas ut
            SizeF sz = g.Graphics.MeasureString(caption, this.Font);
            g.Graphics.DrawString(caption, this.Font, Brushes.Black, rc.X + (rc.Width - sz.Width) / 2, rc.Height / 2 - sz.Height / 2 + g.MarginBounds.X);

            rc.Offset((g.MarginBounds.Width / (nrOfDaysInMonth + 1)) * (-1), 0);
        }

        /// <summary>
        /// Draws the hour lines and labels for the printed grid. rcHour is the whole half-page
        /// rectangle, so its height minus the 40 px header is split into 24 rows. Example: a 450 px
        /// half page gives 410 / 24 ≈ 17.1 px per hour.
        /// </summary>
        private void printCalHour(PrintPageEventArgs g, Rectangle rcHour)
        {
            Rectangle m_temp = g.MarginBounds;
            LinearGradientBrush brush = new LinearGradientBrush(new Point(m_temp.Top), new Point(g.MarginBounds.X,g.MarginBounds.Y), Color.Gray, Color.White);
            Pen pen = new Pen(Brushes.Black);
            Pen penw = new Pen(Brushes.White);
            
            float yOffset = g.MarginBounds.Y + 40;           //Row hight har 40

            float yRowHeight = (float)((rcHour.Height-40) / 24f);
            // Line i closes the row of hour i, with its label just above it; pass 24 draws the
            // grid's top line.
            for (int i = 0; i <= 24; i++)
            {
                yOffset += yRowHeight;
                if (i == 24)
                    g.Graphics.DrawLine(pen, 0 + g.MarginBounds.X, g.MarginBounds.Y + 40, g.MarginBounds.Right, g.MarginBounds.Top + 40);
                else
                    g.Graphics.DrawLine(pen, g.MarginBounds.X, yOffset, g.MarginBounds.Right, yOffset);
                SizeF sz = g.Graphics.MeasureString(i.ToString() + ".00", this.Font);
                if (i < 10)
                    g.Graphics.DrawString("0" + i.ToString() + ".00", this.Font, penw.Brush,
                        g.MarginBounds.X + 5, yOffset - sz.Height);
                else
                    g.Graphics.DrawString(i.ToString() + ".00", this.Font, penw.Brush,
                        g.MarginBounds.X + 5, yOffset - sz.Height);
            }
        }

        #endregion


        /// <summary>
        /// Runs the printer dialog, then the page setup dialog, and prints only if both return OK.
        /// The chosen page settings become the document's defaults.
        /// </summary>
        public void skrivUtVeckochemaToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            printDialog1.Document = printDocument1;
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                // EnableMetric makes the page setup dialog show margins in millimetres.
                pageSetupDialog1.EnableMetric = true;
                pageSetupDialog1.Document = printDocument1;
                if (pageSetupDialog1.ShowDialog() == DialogResult.OK)
                {
                    printDocument1.DefaultPageSettings = pageSetupDialog1.PageSettings;
                    // Mono's preview leaves its own controller on the document; a plain one prints to the printer.
                    printDocument1.PrintController = new System.Drawing.Printing.StandardPrintController();
                    printDocument1.Print();
                }
            }
        }

        /// <summary>
        /// Opens the template-save dialog modally with the current spell list.
        /// </summary>
        private void sparaSomChemamallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAsTemplate sa = new SaveAsTemplate();
            sa.Spell = arSpell;
            sa.ShowDialog();
        }

        /// <summary>
        /// Opens the template dialog for activeDate, then raises ReloadCalender whatever the dialog
        /// returned.
        /// </summary>
        private void användChemamallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetTemplate gt = new GetTemplate();
            gt.UseTemplateOnDay = activeDate;
            gt.ShowDialog();
            ReloadCalender(this, null);
        }

        /// <summary>
        /// Uses the same dialogs as printing, but sends the document to the preview window instead
        /// of the printer.
        /// </summary>
        private void förhandsgranskaUtskriftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            printDialog1.Document = printDocument1;
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                pageSetupDialog1.EnableMetric = true;
                pageSetupDialog1.Document = printDocument1;
                if (pageSetupDialog1.ShowDialog() == DialogResult.OK)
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

        /// <summary>
        /// Replaces the designer's captions with localized strings. It runs on Load and again on
        /// every undo and redo.
        /// </summary>
        private void SetTextOnForm()
        {
            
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

        /// <summary>
        /// Handles the comment action according to the selected spell's type. Normal and Event
        /// spells go to ChangeSpell and ChangeEvent. For the clicked Rule occurrence, it opens a
        /// comment dialog once per click.
        /// </summary>
        private void kommentarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int i = 0;
            try
            {

                foreach (clSpell sp in arSpell)
                {
                    if (sp.Status != SpellStatus.Deleted)
                    {
                        if (objId == sp.TmpId && sp.SpellType == SpellType.Normal)
                        {
                            ChangeSpell(this, sp);
                            break;
                        }
                        else if (objId == sp.TmpId && sp.SpellType == SpellType.Rule)
                        {
                            if (sp.FromTime == objDate)
                            {
                                if (alreadyAsktForDelete == false)
                                {

                                    se.alvotix.FreeManPlan.UserControls.dlgCommentToSpell dlgComment = new se.alvotix.FreeManPlan.UserControls.dlgCommentToSpell();

                                    clRepSpell rp = new clRepSpell();
                                    // The dialog starts with the text that
                                    // clRepSpell.CheckForMessageForThisRepSpell returns for the
                                    // rule's Id and the clicked date. OK hands the edited text to
                                    // saveComment.
                                    dlgComment.tbComment.Text = rp.CheckForMessageForThisRepSpell(sp.Id, objDate);

                                    DialogResult result = dlgComment.ShowDialog();
                                    if (result == DialogResult.OK)
                                    {
                                        rp.saveComment(sp,dlgComment.tbComment.Text);
                                    }
                                    dlgComment.closeDialog();
                                    alreadyAsktForDelete = true;
                                }
                            }
                        }
                        else if (objId == sp.TmpId && sp.SpellType == SpellType.Event)
                        {
                            ChangeEvent(this, sp);
                            break;
                        }
                    }
                    i++;
                }
                alreadyAsktForDelete = false;
                this.Invalidate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " MonthlyCalendar - CalenderToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Rebuilds arSpell from fresh copies of the redo snapshot, so the snapshot can be reused,
        /// then reruns the Load handler. It does nothing when the snapshot is empty. Example: drag
        /// a spell from 08:00 to 10:00 and undo; redo puts it back at 10:00.
        /// </summary>
        public void redo()
        {
            if (redoArSpell.Count == 0)
                return;
            // Clear keeps the same ArrayList instance, so a reference obtained through Spell sees
            // the restored spells.
            arSpell.Clear();   
            foreach (clSpell sp in redoArSpell)
            {
                clSpell tempSpell = new clSpell();
                tempSpell.TmpId = sp.TmpId;
                tempSpell.Id = sp.Id;
                tempSpell.Pos = sp.Pos;
                tempSpell.FromTime = sp.FromTime;
                tempSpell.ToTime = sp.ToTime;
                tempSpell.Size = sp.Size;
                tempSpell.BgColor = sp.BgColor;
                tempSpell.Status = sp.Status;
                tempSpell.SpellName = sp.SpellName;
                tempSpell.ResourseName = sp.ResourseName;
                tempSpell.Customer = sp.Customer;
                tempSpell.Comment = sp.Comment;
                tempSpell.ComId = sp.ComId;
                tempSpell.ResId = sp.ResId;
                tempSpell.EmpId = sp.EmpId;
                tempSpell.CustId = sp.CustId;

                tempSpell.Break1FromTime = sp.Break1FromTime;
                tempSpell.Break2FromTime = sp.Break2FromTime;
                tempSpell.Break3FromTime = sp.Break3FromTime;
                tempSpell.Break4FromTime = sp.Break4FromTime;

                tempSpell.Break1ToTime = sp.Break1ToTime;
                tempSpell.Break2ToTime = sp.Break2ToTime;
                tempSpell.Break3ToTime = sp.Break3ToTime;
                tempSpell.Break4ToTime = sp.Break4ToTime;

                tempSpell.SpellType = sp.SpellType;
                tempSpell.MpType = sp.MpType;
                arSpell.Add((clSpell)tempSpell);
            }
            MonthlyCalendar_Load(this, null);
        }

        /// <summary>
        /// Rebuilds arSpell from copies of the snapshot taken at the last left press, which is the
        /// state before the latest drag or click. An empty snapshot leaves the list untouched.
        /// </summary>
        public void undo()
        {
            if (undoArSpell.Count == 0)
                return;
            arSpell.Clear();
            foreach (clSpell sp in undoArSpell)
            {
                clSpell tempSpell = new clSpell();
                tempSpell.TmpId = sp.TmpId;
                tempSpell.Id = sp.Id;
                tempSpell.Pos = sp.Pos;
                tempSpell.FromTime = sp.FromTime;
                tempSpell.ToTime = sp.ToTime;
                tempSpell.Size = sp.Size;
                tempSpell.BgColor = sp.BgColor;
                tempSpell.Status = sp.Status;
                tempSpell.SpellName = sp.SpellName;
                tempSpell.ResourseName = sp.ResourseName;
                tempSpell.Customer = sp.Customer;
                tempSpell.Comment = sp.Comment;
                tempSpell.ComId = sp.ComId;
                tempSpell.ResId = sp.ResId;
                tempSpell.EmpId = sp.EmpId;
                tempSpell.CustId = sp.CustId;

                tempSpell.Break1FromTime = sp.Break1FromTime;
                tempSpell.Break2FromTime = sp.Break2FromTime;
                tempSpell.Break3FromTime = sp.Break3FromTime;
                tempSpell.Break4FromTime = sp.Break4FromTime;

                tempSpell.Break1ToTime = sp.Break1ToTime;
                tempSpell.Break2ToTime = sp.Break2ToTime;
                tempSpell.Break3ToTime = sp.Break3ToTime;
                tempSpell.Break4ToTime = sp.Break4ToTime;

                tempSpell.SpellType = sp.SpellType;
                tempSpell.MpType = sp.MpType;
                arSpell.Add((clSpell)tempSpell);
            }
            MonthlyCalendar_Load(this, null);
        }

        /// <summary>
        /// Each spell becomes a separate clSpell with its fields copied one by one, so later
        /// changes to the live spells' properties leave the snapshot alone.
        /// </summary>
        private void createUndoBackup()
        {
            undoArSpell.Clear();
            foreach (clSpell sp in arSpell)
            {
                clSpell tempSpell = new clSpell();
                tempSpell.TmpId = sp.TmpId;
                tempSpell.Id = sp.Id;
                tempSpell.Pos = sp.Pos;
                tempSpell.FromTime = sp.FromTime;
                System.Console.WriteLine("Backup:Fromtime = " + tempSpell.FromTime.ToString());
                tempSpell.ToTime = sp.ToTime;
                tempSpell.Size = sp.Size;
                tempSpell.BgColor = sp.BgColor;
                tempSpell.Status = sp.Status;
                tempSpell.SpellName = sp.SpellName;
                tempSpell.ResourseName = sp.ResourseName;
                tempSpell.Customer = sp.Customer;
                tempSpell.Comment = sp.Comment;
                tempSpell.ComId = sp.ComId;
                tempSpell.ResId = sp.ResId;
                tempSpell.EmpId = sp.EmpId;
                tempSpell.CustId = sp.CustId;

                tempSpell.Break1FromTime = sp.Break1FromTime;
                tempSpell.Break2FromTime = sp.Break2FromTime;
                tempSpell.Break3FromTime = sp.Break3FromTime;
                tempSpell.Break4FromTime = sp.Break4FromTime;

                tempSpell.Break1ToTime = sp.Break1ToTime;
                tempSpell.Break2ToTime = sp.Break2ToTime;
                tempSpell.Break3ToTime = sp.Break3ToTime;
                tempSpell.Break4ToTime = sp.Break4ToTime;

                tempSpell.SpellType = sp.SpellType;
                tempSpell.MpType = sp.MpType;
                undoArSpell.Add((clSpell)tempSpell);
            }
        }

        /// <summary>
        /// Makes the same copy as createUndoBackup, into the redo list. It is called at the end of
        /// each mouse release.
        /// </summary>
        private void createRedoBackup()
        {
            redoArSpell.Clear();
            foreach (clSpell sp in arSpell)
            {
                clSpell tempSpell = new clSpell();
                tempSpell.TmpId = sp.TmpId;
                tempSpell.Id = sp.Id;
                tempSpell.Pos = sp.Pos;
                tempSpell.FromTime = sp.FromTime;
                tempSpell.ToTime = sp.ToTime;
                tempSpell.Size = sp.Size;
                tempSpell.BgColor = sp.BgColor;
                tempSpell.Status = sp.Status;
                tempSpell.SpellName = sp.SpellName;
                tempSpell.ResourseName = sp.ResourseName;
                tempSpell.Customer = sp.Customer;
                tempSpell.Comment = sp.Comment;
                tempSpell.ComId = sp.ComId;
                tempSpell.ResId = sp.ResId;
                tempSpell.EmpId = sp.EmpId;
                tempSpell.CustId = sp.CustId;

                tempSpell.Break1FromTime = sp.Break1FromTime;
                tempSpell.Break2FromTime = sp.Break2FromTime;
                tempSpell.Break3FromTime = sp.Break3FromTime;
                tempSpell.Break4FromTime = sp.Break4FromTime;

                tempSpell.Break1ToTime = sp.Break1ToTime;
                tempSpell.Break2ToTime = sp.Break2ToTime;
                tempSpell.Break3ToTime = sp.Break3ToTime;
                tempSpell.Break4ToTime = sp.Break4ToTime;

                tempSpell.SpellType = sp.SpellType;
                tempSpell.MpType = sp.MpType;
                redoArSpell.Add((clSpell)tempSpell);
            }
        }

        #region "Designer"
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem förhandsgranskaUtskriftToolStripMenuItem;
        private ToolStripMenuItem skrivUtVeckochemaToolStripMenuItem1;
        private ToolStripMenuItem sparaSomChemamallToolStripMenuItem;
        private ToolStripMenuItem användChemamallToolStripMenuItem;
        private PrintDialog printDialog1;
        private PageSetupDialog pageSetupDialog1;
        private PrintPreviewDialog printPreviewDialog1;
        private PrintDocument printDocument1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem CalenderToolStripMenuItem;
        private ToolStripMenuItem publiceraPåManplanseToolStripMenuItem;
        private ToolStripMenuItem ändraToolStripMenuItem;
        private ToolStripMenuItem egenskaperToolStripMenuItem;
        private ToolStripMenuItem kommentarToolStripMenuItem;
        private ToolTip toolTip2;

        /// <summary>
        /// The components container disposes the context menus and the tooltip that were created on
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the spell menu (contextMenuStrip1) and the calendar menu (contextMenuStrip2),
        /// plus the print, page setup and preview dialogs, which share printDocument1. It also
        /// creates a tooltip with no delays, then hooks up the Load, Paint, mouse and Resize
        /// handlers. The publish item is created disabled and has no click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonthlyCalendar));
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.förhandsgranskaUtskriftToolStripMenuItem = new ToolStripMenuItem();
            this.skrivUtVeckochemaToolStripMenuItem1 = new ToolStripMenuItem();
            this.sparaSomChemamallToolStripMenuItem = new ToolStripMenuItem();
            this.användChemamallToolStripMenuItem = new ToolStripMenuItem();
            this.printDialog1 = new PrintDialog();
            this.printDocument1 = new PrintDocument();
            this.pageSetupDialog1 = new PageSetupDialog();
            this.printPreviewDialog1 = new PrintPreviewDialog();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.CalenderToolStripMenuItem = new ToolStripMenuItem();
            this.publiceraPåManplanseToolStripMenuItem = new ToolStripMenuItem();
            this.ändraToolStripMenuItem = new ToolStripMenuItem();
            this.egenskaperToolStripMenuItem = new ToolStripMenuItem();
            this.kommentarToolStripMenuItem = new ToolStripMenuItem();
            this.toolTip2 = new ToolTip(this.components);
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] {
                this.förhandsgranskaUtskriftToolStripMenuItem,
                this.skrivUtVeckochemaToolStripMenuItem1,
                this.sparaSomChemamallToolStripMenuItem,
                this.användChemamallToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new Size(218, 114);
            // 
            // förhandsgranskaUtskriftToolStripMenuItem
            // 
            this.förhandsgranskaUtskriftToolStripMenuItem.Name = "förhandsgranskaUtskriftToolStripMenuItem";
            this.förhandsgranskaUtskriftToolStripMenuItem.Size = new Size(217, 22);
            this.förhandsgranskaUtskriftToolStripMenuItem.Text = "Förhandsgranska utskrift...";
            this.förhandsgranskaUtskriftToolStripMenuItem.Click += new EventHandler(this.förhandsgranskaUtskriftToolStripMenuItem_Click);
            // 
            // skrivUtVeckochemaToolStripMenuItem1
            // 
            this.skrivUtVeckochemaToolStripMenuItem1.Image = (Image)icons.PrintHS;
            this.skrivUtVeckochemaToolStripMenuItem1.Name = "skrivUtVeckochemaToolStripMenuItem1";
            this.skrivUtVeckochemaToolStripMenuItem1.Size = new Size(217, 22);
            this.skrivUtVeckochemaToolStripMenuItem1.Text = "Skriv ut veckochema...";
            this.skrivUtVeckochemaToolStripMenuItem1.Click += new EventHandler(this.skrivUtVeckochemaToolStripMenuItem1_Click);
            // 
            // sparaSomChemamallToolStripMenuItem
            // 
            this.sparaSomChemamallToolStripMenuItem.Image = (Image)icons.save;
            this.sparaSomChemamallToolStripMenuItem.Name = "sparaSomChemamallToolStripMenuItem";
            this.sparaSomChemamallToolStripMenuItem.Size = new Size(217, 22);
            this.sparaSomChemamallToolStripMenuItem.Text = "Spara som chemamall...";
            this.sparaSomChemamallToolStripMenuItem.Click += new EventHandler(this.sparaSomChemamallToolStripMenuItem_Click);
            // 
            // användChemamallToolStripMenuItem
            // 
            this.användChemamallToolStripMenuItem.Name = "användChemamallToolStripMenuItem";
            this.användChemamallToolStripMenuItem.Size = new Size(217, 22);
            this.användChemamallToolStripMenuItem.Text = "Använd chemamall...";
            this.användChemamallToolStripMenuItem.Click += new EventHandler(this.användChemamallToolStripMenuItem_Click);
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new Size(0, 0);
            this.printPreviewDialog1.ClientSize = new Size(400, 300);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = (Icon)resources.GetObject("printPreviewDialog1.Icon");
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.CalenderToolStripMenuItem,
                this.publiceraPåManplanseToolStripMenuItem,
                this.ändraToolStripMenuItem,
                this.egenskaperToolStripMenuItem,
                this.kommentarToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(214, 114);
            // 
            // CalenderToolStripMenuItem
            // 
            this.CalenderToolStripMenuItem.Name = "CalenderToolStripMenuItem";
            this.CalenderToolStripMenuItem.Size = new Size(213, 22);
            this.CalenderToolStripMenuItem.Text = "Radera";
            this.CalenderToolStripMenuItem.Click += new EventHandler(this.CalenderToolStripMenuItem_Click);
            // 
            // publiceraPåManplanseToolStripMenuItem
            // 
            this.publiceraPåManplanseToolStripMenuItem.Enabled = false;
            this.publiceraPåManplanseToolStripMenuItem.Name = "publiceraPåManplanseToolStripMenuItem";
            this.publiceraPåManplanseToolStripMenuItem.Size = new Size(213, 22);
            this.publiceraPåManplanseToolStripMenuItem.Text = "Publicera på schemawebb.example...";
            // 
            // ändraToolStripMenuItem
            // 
            this.ändraToolStripMenuItem.Name = "ändraToolStripMenuItem";
            this.ändraToolStripMenuItem.Size = new Size(213, 22);
            this.ändraToolStripMenuItem.Text = "Ändra";
            this.ändraToolStripMenuItem.Click += new EventHandler(this.ändraToolStripMenuItem_Click);
            // 
            // egenskaperToolStripMenuItem
            // 
            this.egenskaperToolStripMenuItem.Name = "egenskaperToolStripMenuItem";
            this.egenskaperToolStripMenuItem.Size = new Size(213, 22);
            this.egenskaperToolStripMenuItem.Text = "Egenskaper";
            this.egenskaperToolStripMenuItem.Click += new EventHandler(this.egenskaperToolStripMenuItem_Click);
            // 
            // kommentarToolStripMenuItem
            // 
            this.kommentarToolStripMenuItem.Name = "kommentarToolStripMenuItem";
            this.kommentarToolStripMenuItem.Size = new Size(213, 22);
            this.kommentarToolStripMenuItem.Text = "Kommentar...";
            this.kommentarToolStripMenuItem.Click += new EventHandler(this.kommentarToolStripMenuItem_Click);
            // 
            // toolTip2
            // 
            this.toolTip2.AutomaticDelay = 0;
            this.toolTip2.AutoPopDelay = 7000;
            this.toolTip2.InitialDelay = 0;
            this.toolTip2.ReshowDelay = 0;
            this.toolTip2.ToolTipIcon = ToolTipIcon.Info;
            this.toolTip2.ToolTipTitle = "Information";
            this.toolTip2.UseAnimation = false;
            this.toolTip2.UseFading = false;
            // 
            // MonthlyCalendar
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "MonthlyCalendar";
            this.RightToLeft = RightToLeft.No;
            this.Size = new Size(772, 514);
            this.Load += new EventHandler(this.MonthlyCalendar_Load);
            this.Paint += new PaintEventHandler(this.MonthlyCalendar_Paint);
            this.MouseMove += new MouseEventHandler(this.MonthlyCalendar_MouseMove);
            this.MouseDown += new MouseEventHandler(this.MonthlyCalendar_MouseDown);
            this.Resize += new EventHandler(this.MonthlyCalendar_Resize);
            this.MouseUp += new MouseEventHandler(this.MonthlyCalendar_MouseUp);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
