/*
 * Draws one week of bookings (the clSpell objects in the list set through Spell) as eight columns,
 * an hour column and then Monday to Sunday, and lets the user select, drag, copy, delete, edit,
 * comment and print them. The paint pass works out each booking's rectangle and writes it back
 * into sp.Pos and sp.Size. The mouse handlers hit-test against those stored rectangles, so a
 * booking can only be picked after it has been painted. The selection is kept in objId and
 * objType: the press records it and the grab offset, the move starts the drag, and the release
 * turns the drop point back into a date through getDateAndTimeFromPos. A left press copies the
 * list into the undo snapshot and a completed release copies it into the redo snapshot. Edits are
 * reported to the host through events, while deletes of repeating bookings and events also call
 * clRepSpell, Messages and clEvent directly.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using se.alvotix.FreeManPlan;
using se.alvotix.FreeManPlan.Communicator;
using System.Globalization;
using System.Drawing.Printing;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Weekly calendar control that shows and edits booked spells.
	/// </summary>
	public class WeeklyCalendar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Every visible text is looked up here by a numeric key together with the language held in
		/// StartMDI.settings.
		/// </summary>
		clCulture lang = new clCulture();
		/// <summary>
		/// Raised on a release over a booking, once for each booking under the cursor, with that
		/// booking as the argument.
		/// </summary>
		public event SelectedSpellEvent SpellIsSelected;
		/// <summary>
		/// ChangeEvent, ChangeSpell and ChangeRepSpell are raised from the Change and Comment menu
		/// items, depending on the selected booking's SpellType.
		/// </summary>
		public event SelectedSpellEvent ChangeEvent;
		public event SelectedSpellEvent ChangeSpell;
		public event SelectedSpellEvent ChangeRepSpell;
		public event SelectedSpellEvent ShowProperies;
		/// <summary>
		/// Raised after the template dialog closes and after the comment menu has run, so the host
		/// can reload the list.
		/// </summary>
		public event SelectedSpellEvent ReloadCalender;
		/// <summary>
		/// Raised once for each booking drawn on every paint, and after a drag has moved or copied
		/// a booking.
		/// </summary>
		public event System.EventHandler SpellIsChanged;
		/// <summary>
		/// Raised whenever a drag or a delete changes the list.
		/// </summary>
		public event System.EventHandler isDirty;
		/// <summary>
		/// Deep copies of arSpell: the undo snapshot is taken on a left press and the redo snapshot
		/// at the end of a release. Each holds one step only.
		/// </summary>
		private System.Collections.ArrayList undoArSpell = new ArrayList();
		private System.Collections.ArrayList redoArSpell = new ArrayList();

		/// <summary>
		/// True between MyMouseDown and MyMouseUp, so MyMouseMove draws the rubber band only while
		/// the button is held.
		/// </summary>
		bool bHaveMouse = false;
		clSpell thisSpell = new clSpell();
		result webresult = new result();
		/// <summary>
		/// Last mouse position during a drag. bookedSpell draws the dragged outline at this point
		/// minus diffX and diffY.
		/// </summary>
		private PointF mousePoint = new PointF();
		/// <summary>
		/// The live booking list, shared by reference with the host. Paint writes layout into its
		/// elements, and undo and redo clear and refill this same object instead of replacing it.
		/// </summary>
		private System.Collections.ArrayList arSpell;
		/// <summary>
		/// Any day of the shown week. The headers count back from it to Monday, and
		/// getDateAndTimeFromPos asks cal for the week that contains it.
		/// </summary>
		private DateTime activeDate;
		private ClCalendarHelper cal = new ClCalendarHelper();
		//dispaly a rectangle for selecting items
		private Point ptOriginal = new Point();
		private Point ptLast = new Point();
		//Identify of the object
		private ManPlanType idType;
		/// <summary>
		/// TmpId of the selected booking. 0 means nothing is selected, which is why new copies get
		/// an id above the list's highest.
		/// </summary>
		private int objId = 0;
		/// <summary>
		/// FromTime of the booking under the last release. The delete and comment menus match on it
		/// to pick one occurrence of a repeating booking.
		/// </summary>
		private DateTime objDate;
		/// <summary>
		/// SpellType of the booking picked on press. Paint and drag match on TmpId and this type
		/// together.
		/// </summary>
		private SpellType objType;
		/// <summary>
		/// Set by a left-button move over a Normal booking and cleared at the end of every release.
		/// While it is set, paint draws the moving outline and time label.
		/// </summary>
		private bool isDraging = false;
		private bool selectedObject = false;
		/// <summary>
		/// Keeps a dialog to one showing per pass over the list, where several entries can match
		/// the same selection. It is reset after each loop.
		/// </summary>
		private bool alreadyAsktForDelete;
		/// <summary>
		/// Kept across loop iterations, so events that match later in the same delete pass reuse
		/// the first Yes/No answer.
		/// </summary>
		private DialogResult result;
		/// <summary>
		/// Offset of the press point inside the booking box. Pressing at (250,300) on a box at
		/// (200,280) gives 50 and 20, so a drop at (400,500) puts the box's top-left at (350,480).
		/// </summary>
		private int diffX;
		private int diffY;
		private bool showNormalSpellTimeInCalendar = false;
		private bool showInfoBoxInCalender;
		private string normalSpellTimeFrom = "";
		private string normalSpellTimeTo = "";
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem CalenderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem publiceraPåManplanseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ändraToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem egenskaperToolStripMenuItem;
		private System.Windows.Forms.ToolTip toolTip2;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
		private System.Windows.Forms.ToolStripMenuItem skrivUtVeckochemaToolStripMenuItem1;
		private PrintDialog printDialog1;
		private PageSetupDialog pageSetupDialog1;
		private System.Windows.Forms.ToolStripMenuItem förhandsgranskaUtskriftToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sparaSomChemamallToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem användChemamallToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem kommentarToolStripMenuItem;
		
		#region Constructor
		public WeeklyCalendar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion
		/// <summary>
		/// When false, hovering still sets the cursor but shows no tooltip.
		/// </summary>
		public bool ShowInfoBoxInCalender
		{
			get { return showInfoBoxInCalender; }
			set { showInfoBoxInCalender = value;  }
		}
		
		/// <summary>
		/// Turns on the translucent shading outside normal hours, on screen and in print.
		/// </summary>
		public bool ShowNormalSpellTimeInCalendar
		{
			get { return showNormalSpellTimeInCalendar; }
			set { showNormalSpellTimeInCalendar = value;}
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
		/// Paint skips the booking pass while this is null. Assigning a list does not repaint;
		/// fillCal does.
		/// </summary>
		public ArrayList Spell
		{
			get { return arSpell; }
			set { arSpell = value; }
		}
		/// <summary>
		/// The header dates and the week number are derived from this value at every paint, so
		/// changing it takes effect on the next repaint.
		/// </summary>
		public DateTime ActiveDate
		{
			get { return activeDate; }
			set { activeDate = value; }
		}
		#region dessa fyra metoder hör till det görs faktiskt inget/katten
		/// <summary>
		/// Begins a rubber-band selection at the press point. The reversible frame is erased by
		/// drawing it again, so ptLast starts at -1 to mark that nothing is drawn yet.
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
		/// DrawReversibleFrame works in screen coordinates, so both corners are converted first.
		/// The rectangle is then built with positive sizes whichever way the mouse went: p1
		/// (100,50) and p2 (40,80) give X 40, width 60, Y 50, height 30.
		/// </summary>
		private void MyDrawReversibleRectangle(Point p1, Point p2)
		{
			// Convert the points to screen coordinates.
			Rectangle rc = new Rectangle();
			p1 = PointToScreen(p1);
			p2 = PointToScreen(p2);

			// Normalize the rectangle.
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

			// Draw the rectangle.
			ControlPaint.DrawReversibleFrame(rc, Color.Black, System.Windows.Forms.FrameStyle.Dashed);
		}
		/// <summary>
		/// Redrawing the last frame inverts it back, which erases it. Both points are then reset to
		/// -1 so the next move draws nothing until a new press.
		/// </summary>
		public void MyMouseUp(object sender, MouseEventArgs e)
		{
			bHaveMouse = false;

			if (ptLast.X != -1)
			{
				// Erase the last rectangle.
				Point pt = new Point(e.X, e.Y);
				MyDrawReversibleRectangle(ptOriginal, ptLast);
			}

			ptLast.X = -1;
			ptLast.Y = -1;
			ptOriginal.X = -1;
			ptOriginal.Y = -1;
		}
		/// <summary>
		/// Each move erases the old frame before drawing the new one, so exactly one frame is on
		/// screen while the button is held.
		/// </summary>
		public void MyMouseMove(object sender, MouseEventArgs e)
		{
			Point ptCurrent = new Point(e.X, e.Y);
			if (bHaveMouse)
			{
				// The mouse was captured. 
				// Erase the last rectangle.
				if (ptLast.X != -1)
				{
					MyDrawReversibleRectangle(ptOriginal, ptLast);
				}

				// Update last point.
				ptLast = ptCurrent;

				// Draw new rectangle.
				MyDrawReversibleRectangle(ptOriginal, ptCurrent);
			}
		}
		#endregion

		/// <summary>
		/// Also called when either context menu closes and after undo or redo. It sets the paint
		/// styles and reapplies the menu texts but does not itself repaint.
		/// </summary>
		private void WeeklyCalendar_Load(object sender, EventArgs e)
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetTextOnForm();
		}


		/// <summary>
		/// Lays out a 40-pixel header row and eight columns of Width/8. With a width of 772 each
		/// column is 96 pixels, Monday starts at x 96, and Sunday starts at 672 and is stretched to
		/// the right edge. Drawing order matters: background, hour grid, headers and dividers,
		/// weekend tint, normal-hours shading, week number, then bookings on top.
		/// </summary>
		private void WeeklyCalendar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			LinearGradientBrush lgb;
			lgb = new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height),
				Color.DarkGray, Color.White);

			Pen p = new Pen(Brushes.Black);
			e.Graphics.FillRectangle(lgb, this.ClientRectangle);
			Rectangle rcHour = new Rectangle(0, 40, this.ClientRectangle.Width, this.ClientRectangle.Height - 40);
			drawCalHour(e.Graphics, rcHour);

			int width = this.Width / 8;
			int height = 40;
			Rectangle rcHeader = new Rectangle(width, 0, width, height);
			int offset = 0;

			// Shifts activeDate back to that week's Monday. For a Thursday the offset is -3, so
			// AddDays(offset) is Monday and offset+6 is Sunday; the day number from ToString("dd")
			// goes into each header.
			if (activeDate.DayOfWeek == DayOfWeek.Monday)
			{
				offset = 0;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Tuesday)
			{
				offset = -1;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Wednesday)
			{
				offset = -2;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Thursday)
			{
				offset = -3;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Friday)
			{
				offset = -4;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Saturday)
			{
				offset = -5;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Sunday)
			{
				offset = -6;
			}
			

			//sätt språk
			e.Graphics.DrawLine(p, rcHeader.X, 40, rcHeader.X, this.Height);
			// Each drawCalHeaders call moves rcHeader one column right, so the divider drawn
			// before each call lands on that column's left edge.
			drawCalHeaders(e.Graphics, ref rcHeader, lang.getLngString(1034,StartMDI.settings.Language) + " " + activeDate.AddDays(offset).ToString("dd")); //måndag
			e.Graphics.DrawLine(p, rcHeader.X, 40, rcHeader.X, this.Height);
			drawCalHeaders(e.Graphics, ref rcHeader, lang.getLngString(1035,StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 1).ToString("dd")); //tisdag
			e.Graphics.DrawLine(p, rcHeader.X, 40, rcHeader.X, this.Height);
			drawCalHeaders(e.Graphics, ref rcHeader, lang.getLngString(1036, StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 2).ToString("dd")); //onsdag
			e.Graphics.DrawLine(p, rcHeader.X, 40, rcHeader.X, this.Height);
			drawCalHeaders(e.Graphics, ref rcHeader, lang.getLngString(1037,  StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 3).ToString("dd")); //torsdag
			e.Graphics.DrawLine(p, rcHeader.X, 40, rcHeader.X, this.Height);
			drawCalHeaders(e.Graphics, ref rcHeader, lang.getLngString(1038, StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 4).ToString("dd")); //fredag
			e.Graphics.DrawLine(p, rcHeader.X, 40, rcHeader.X, this.Height);
			drawWeekend(e.Graphics, ref rcHeader, lang.getLngString(1039, StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 5).ToString("dd")); //lördag
			e.Graphics.DrawLine(p, rcHeader.X, 40, rcHeader.X, this.Height);
			// Integer division leaves a remainder (772 = 8 × 96 + 4), so Sunday's header takes all
			// the width that is left.
			rcHeader.Width = this.ClientRectangle.Width - rcHeader.X;
			drawWeekend(e.Graphics, ref rcHeader, lang.getLngString(1040, StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 6).ToString("dd")); //söndag
			// The overload without ref lays the translucent weekend tint over the body area below
			// the headers.
			drawWeekend(e.Graphics, rcHeader);
			// Drawn after the grid but before the bookings, so the bookings stay unshaded.
			if (ShowNormalSpellTimeInCalendar)
			{
				drawSpellTime(e.Graphics);
			}

			//räkna fram redan bokade tider
			Rectangle rcHeader2 = new Rectangle(0, 0, width, 40);
			// InvariantCulture's calendar with the FirstDay rule and Monday as first day counts
			// the week that contains 1 January as week 1. The number comes from activeDate itself,
			// so for a week that spans the new year it depends on which day activeDate is.
			Calendar myCal =CultureInfo.InvariantCulture.Calendar;
			DateTime d1 = activeDate;
			drawCalHeaders(e.Graphics, ref rcHeader2, "V." +
					  myCal.GetWeekOfYear(
						 d1,
						 CalendarWeekRule.FirstDay,
						 DayOfWeek.Monday).ToString()); 

			// Bookings are laid out last. This is also the step that fills in sp.Pos and sp.Size
			// for hit-testing.
			if (arSpell != null)
			{
				bookedSpell(e.Graphics, arSpell);
			}
		}

		/// <summary>
		/// Fills a header cell with a top-to-bottom gradient and centres the caption. The vertical
		/// centring uses only rc.Height, which matches cells whose top is 0. It then moves rc one
		/// screen column (ClientRectangle.Width/8) to the right for the next call.
		/// </summary>
		private void drawCalHeaders(Graphics g, ref Rectangle rc, string caption)
		{
			LinearGradientBrush brush;
			brush = new LinearGradientBrush(new Point(0, 0),
				new Point(0, rc.Height),
				Color.DarkBlue, Color.White);
			g.FillRectangle(brush, rc);
			ControlPaint.DrawBorder(g, rc, Color.Black, ButtonBorderStyle.Solid);
			SizeF textSize = g.MeasureString(caption, this.Font);
			g.DrawString(caption, this.Font, Brushes.Black, rc.X + (rc.Width - textSize.Width) / 2, rc.Height / 2 - textSize.Height / 2);
			rc.Offset(this.ClientRectangle.Width / 8, 0);
		}
		/// <summary>
		/// Same as drawCalHeaders except the caption is red, marking Saturday and Sunday.
		/// </summary>
		private void drawWeekend(Graphics g, ref Rectangle rc, string caption)
		{
			LinearGradientBrush brush;
			brush = new LinearGradientBrush(new Point(0, 0),
				new Point(0, rc.Height),
				Color.DarkBlue, Color.White);
			g.FillRectangle(brush, rc);
			ControlPaint.DrawBorder(g, rc, Color.Black, ButtonBorderStyle.Solid);
			SizeF textSize = g.MeasureString(caption, this.Font);
			g.DrawString(caption, this.Font, Brushes.Red, rc.X + (rc.Width - textSize.Width) / 2, rc.Height / 2 - textSize.Height / 2);
			rc.Offset(this.ClientRectangle.Width / 8, 0);
		}
		private void drawSpellInfo(Graphics g, ref Rectangle rc, clSpell sp, bool isDraging, bool selectedObject) 
		{
			Size fSize = new Size(rc.Width, this.Font.Height);
			Rectangle rectangle = new Rectangle(rc.Location, fSize);
			string str = "";
			// Translate the points

			rectangle.Offset(0, 17);
			if (isDraging)
			{
				if (selectedObject)
				{
					str = "";
					// getDateAndTimeFromPos returns a position's start string in its second
					// argument. Calling it for the top edge and for the bottom edge gives the
					// box's would-be start and end; the third argument is filled but not shown.
					Point fromP = new Point(rc.Location.X, rc.Location.Y);
					Point toP = new Point(rc.Location.X, rc.Location.Y + rc.Height);
					string strfrom = "";
					string strto = "";
					string strdate = "";
					getDateAndTimeFromPos(fromP, ref strfrom, ref strdate);
					getDateAndTimeFromPos(toP, ref strto, ref strdate);
					str = strfrom + "\n" + strto;

					SizeF strSize = g.MeasureString(str, this.Font);
					// The label is sized to the measured text, so it can be wider than the booking
					// column.
					rectangle.Width = System.Convert.ToInt32(strSize.Width);
					rectangle.Height = System.Convert.ToInt32(strSize.Height);
					g.FillRectangle(Brushes.LightYellow, rectangle);
					g.DrawString(str, this.Font, Brushes.Black, rectangle);
					ControlPaint.DrawBorder3D(g, rectangle, Border3DStyle.RaisedOuter);
					return;
				}
			}
			string strOut = "";
			strOut = sp.FromTime.ToString("HH:mm") + "-";
			if (rectangle.Location.Y + rectangle.Height < rc.Location.Y + rc.Height)
			{	// Draw the object's caption
				g.DrawString(strOut, this.Font, Brushes.Black,
					rectangle);
				strOut = sp.ToTime.ToString("HH:mm");
				rectangle.Offset(0, fSize.Height + 2);
			}
			if (rectangle.Location.Y + rectangle.Height < rc.Location.Y + rc.Height)
			{
				g.DrawString(strOut, this.Font, Brushes.Black,
					rectangle);
				strOut = sp.SpellName.Trim();
				rectangle.Offset(0, fSize.Height + 2);
			}
			if (rectangle.Location.Y + rectangle.Height < rc.Location.Y + rc.Height)
			{
				// Draw the object's caption
				g.DrawString(strOut, this.Font, Brushes.Black,
					rectangle);				
				strOut = sp.Customer.Trim();
				rectangle.Offset(0, fSize.Height + 2);
			}
			if (rectangle.Location.Y + rectangle.Height < rc.Location.Y + rc.Height)
			{
				// Draw the object's caption
				g.DrawString(strOut, this.Font, Brushes.Black,
					rectangle);
				strOut = sp.ResourseName.Trim();
				rectangle.Offset(0, fSize.Height + 2);
			}
			if (rectangle.Location.Y + rectangle.Height < rc.Location.Y + rc.Height)
			{			
				// Draw the object's caption
				g.DrawString(strOut, this.Font, Brushes.Black,
					rectangle);
			}	
		}
		/// <summary>
		/// Puts up to two 16×16 icons in the box's top-left corner, chosen by MpType and SpellType.
		/// The first icon needs a box taller and wider than 16 pixels, and the second needs a width
		/// above 32.
		/// </summary>
		private void drawIcon(Graphics g, ref Rectangle rc, ManPlanType mp, SpellType spType, int resId, int empId)
		{
			string startPath = Application.StartupPath; 
			Rectangle rectangle;
			Size fSize = new Size(16, 16);
			// The icons are loaded from the program folder on every call and disposed at its end.
			// A missing file throws, and the paint method's catch handles it.
			Icon icon = new Icon(startPath + "\\res.ico");
			Icon icon2 = new Icon(startPath + "\\User.ico");
			Icon icon3 = new Icon(startPath + "\\Repeat.ico");
			Icon icon4 = new Icon(startPath + "\\bound.ico");
			Icon icon5 = new Icon(startPath + "\\Event.ico");
			rectangle = new Rectangle(rc.Location, fSize);
			rectangle.Offset(1, 1);
						
			// Company draws the event icon. ResourceGroup draws nothing. ManPlanUser draws the
			// user icon, then the repeat icon for Rule or RegularRule or the event icon for Event.
			// Bound draws the user and resource icons. Resource draws only the resource icon.
			switch (mp)
			{
				case ManPlanType.Company: //resurs
					g.DrawIcon(icon5, rectangle);
					break;
				case ManPlanType.ResourceGroup: //anställd
					break;
				case ManPlanType.ManPlanUser: // order
					if (rc.Location.Y + rectangle.Height < rc.Location.Y + rc.Height &&
						rc.Width > fSize.Width)
					{
						g.DrawIcon(icon2, rectangle);
					}
					if ((spType == SpellType.Rule || spType == SpellType.RegularRule) &&
						(rc.Location.Y + rectangle.Height < rc.Location.Y + rc.Height &&
						rc.Width > fSize.Width * 2))
					{
						// Offset(16,1) places the second icon right of the first and one more
						// pixel down.
						rectangle.Offset(16, 1);
						g.DrawIcon(icon3, rectangle);
					}
					else if (spType == SpellType.Event &&
						(rc.Location.Y + rectangle.Height < rc.Location.Y + rc.Height &&
						rc.Width > fSize.Width * 2))
					{
						rectangle.Offset(16, 1);
						g.DrawIcon(icon5, rectangle);
					}
					break;
				case ManPlanType.Bound: //order med resurs
					if (rc.Location.Y + rectangle.Height < rc.Location.Y + rc.Height &&
						rc.Width > fSize.Width)
					{
						g.DrawIcon(icon2, rectangle);
					}
					if (rc.Location.Y + rectangle.Height < rc.Location.Y + rc.Height &&
						rc.Width > fSize.Width * 2)
					{
						rectangle.Offset(16, 1);
						g.DrawIcon(icon, rectangle);
					}
					break;
				case ManPlanType.Resource: //order med anställd
					if (rc.Location.Y + rectangle.Height < rc.Location.Y + rc.Height &&
						rc.Width > fSize.Width)
					{
						g.DrawIcon(icon, rectangle);
					}
					break;
				default:
					break;
			}
			icon.Dispose(); icon2.Dispose(); icon3.Dispose(); icon4.Dispose(); icon5.Dispose();
		}
		/// <summary>
		/// Draws 25 horizontal hour lines with spacing height/24 and a white "HH.00" label just
		/// below each. With a 514-pixel control the area is 474 high, so the lines are 19.75 pixels
		/// apart.
		/// </summary>
		private void drawCalHour(Graphics g, Rectangle rcHour)
		{
			LinearGradientBrush brush;
			brush = new LinearGradientBrush(new Point(0, 0),
				new Point(rcHour.Width, 0),
				Color.Gray, Color.White);
			Pen p = new Pen(Brushes.Black);
			Pen p2 = new Pen(Brushes.White);
			g.FillRectangle(brush, rcHour);
			float y = rcHour.Y;
			float h = rcHour.Height / 24f;
			for (int i = 0; i <= 24; i++)
			{
				// The last line is placed at the area's bottom edge (40 + height) rather than at
				// the running y value.
				if (i == 24) //dra sista linjen
				{
					g.DrawLine(p, 0, rcHour.Height + 40, rcHour.Width, rcHour.Height + 40);
				}
				else
				{
					g.DrawLine(p, 0, y, rcHour.Width, y);
				}
				// Pads single-digit hours, so 7 becomes "07.00".
				if (i < 10)
				{
					g.DrawString("0" + i.ToString() + ".00", this.Font, p2.Brush, 5, y);
				}
				else
				{
					g.DrawString(i.ToString() + ".00", this.Font, p2.Brush, 5, y);
				}
				y += h;
			}
		}
		/// <summary>
		/// Fills from six column widths (rc.Width/8 each) to rc's right edge, below the 40-pixel
		/// header. The orange is drawn at alpha 40, so the grid lines show through.
		/// </summary>
		private void drawWeekend(Graphics g, Rectangle rc)
		{
			int width = rc.Width / 8;
			int height = 40;
			Rectangle rcWeekend;
			rcWeekend = new Rectangle(width * 6, height, rc.Width - width * 6, rc.Height - height);
			g.FillRectangle(new SolidBrush(Color.FromArgb(40, 255, 128, 0)), rcWeekend);
		}
		/// <summary>
		/// Parses the "H:mm" start and end of normal hours from StartMDI.settings, converts them to
		/// pixels at (height − 40)/1440 per minute, and shades the area above the start and below
		/// the end. With a 474-pixel area, "07:30" is 450 minutes, about 148 pixels, so the top
		/// band ends at y 188.
		/// </summary>
		private void drawSpellTime(Graphics g)
		{
			int heigth = 40;
			float hourHeight1 = (this.ClientRectangle.Height - heigth) / 1440.0f;
			int fromTimeHour = 0;
			int fromTimeMinute = 0;
			int toTimeHour = 0;
			int toTimeMinute = 0;
			// An empty start leaves 0:00, so there is no top band. An empty end also leaves 0:00,
			// so the bottom band starts at the header and covers the whole day. A value without
			// ':' makes IndexOf return -1, and Substring throws.
			if(StartMDI.settings.NormalSpellTimeFrom != "")
			{
				int FILength = StartMDI.settings.NormalSpellTimeFrom.IndexOf(":");
				fromTimeHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(0,FILength));
				fromTimeMinute = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(FILength + 1,StartMDI.settings.NormalSpellTimeFrom.Length - FILength - 1));
			}
			if(StartMDI.settings.NormalSpellTimeTo != "")
			{
				int TILength = StartMDI.settings.NormalSpellTimeTo.IndexOf(":");
				toTimeHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(0,TILength));
				toTimeMinute = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(TILength + 1,StartMDI.settings.NormalSpellTimeTo.Length - TILength - 1));
			}
			int spellFromHourHeight = Convert.ToInt32(hourHeight1 * (fromTimeHour * 60 + fromTimeMinute));
			int spellToHourHeight = Convert.ToInt32(hourHeight1 * (toTimeHour * 60 + toTimeMinute));
			Rectangle normalTimeFrom;
			normalTimeFrom = new Rectangle(0, heigth, this.ClientRectangle.Width, spellFromHourHeight);
			g.FillRectangle(new SolidBrush(Color.FromArgb(125,255,255,255)),normalTimeFrom);
			Rectangle normalTimeTo;
			// The height is the full client height, so the band runs past the bottom and is
			// clipped there.
			normalTimeTo = new Rectangle(0, spellToHourHeight + heigth, this.ClientRectangle.Width, this.ClientRectangle.Height);
			g.FillRectangle(new SolidBrush(Color.FromArgb(125,255,255,255)),normalTimeTo);
		}
		
		/// <summary>
		/// Lays out and draws every non-deleted booking and stores its rectangle back in sp.Pos and
		/// sp.Size for the mouse handlers. Bookings that overlap in time share their day column
		/// side by side. Any exception is shown in a message box and ends the pass.
		/// </summary>
		private void bookedSpell(Graphics g, ArrayList spell)
		{
			try
			{
				int height = 40;
				int width = this.ClientRectangle.Width / 8;
				int iDay = 0;
				int iNumber = 0;
				int iLine = 0;
				int iLine2 = 0;
				int iLine3 = 0;
				int iLine4 = 0;
				bool isCross = false;
				foreach (clSpell sp in spell)
				{
					if (sp.Status != SpellStatus.Deleted)
					{
						// iNumber is this booking's 1-based position among the non-deleted
						// entries, and iLine2 is the same position for the entry being compared.
						iNumber++;
						iLine = 0;
						// iLine3 starts at -1 because every booking overlaps itself (equal
						// FromTime). After the scan it holds the number of other overlapping
						// bookings, and iLine counts the overlapping ones that come earlier in the
						// list.
						iLine3 = -1;
						iLine2 = 0;
						foreach (clSpell spchk in spell)
						{
							if (spchk.Status != SpellStatus.Deleted)
							{

								isCross = false;
								iLine2++;
								// The tests compare full DateTime values, so bookings on different
								// days never overlap. Equal start or equal end counts as an
								// overlap, but one booking ending exactly when another starts does
								// not.
								if (sp.FromTime > spchk.FromTime && sp.FromTime < spchk.ToTime)
								{
									isCross = true;
								}
								if (sp.ToTime < spchk.ToTime && sp.ToTime > spchk.FromTime)
								{
									isCross = true;
								}
								if (sp.FromTime < spchk.FromTime && sp.ToTime > spchk.FromTime)
								{
									isCross = true;
								}
								if (sp.FromTime == spchk.FromTime || sp.ToTime == spchk.ToTime)
								{
									isCross = true;
								}
								if (isCross)
								{
									iLine3++;
									if (iLine2 < iNumber)
									{
										iLine++;
									}
								}
							}
						}

						// The column comes only from the weekday, Monday 1 to Sunday 7. The
						// booking's date is not compared with the shown week here.
						switch (sp.FromTime.DayOfWeek)
						{
							case DayOfWeek.Monday:
								iDay = 1;
								break;
							case DayOfWeek.Tuesday:
								iDay = 2;
								break;
							case DayOfWeek.Wednesday:
								iDay = 3;
								break;
							case DayOfWeek.Thursday:
								iDay = 4;
								break;
							case DayOfWeek.Friday:
								iDay = 5;
								break;
							case DayOfWeek.Saturday:
								iDay = 6;
								break;
							case DayOfWeek.Sunday:
								iDay = 7;
								break;
						}
						float nHourHeight;
						// Pixels per minute of the grid. At 474/1440 ≈ 0.329, a booking
						// 08:30–10:00 starts at 510 × 0.329 ≈ 168 + 40 = 208 and is 90 × 0.329 ≈
						// 30 high. A booking ending on a later day gets a height past the grid's
						// bottom.
						nHourHeight = (this.ClientRectangle.Height - height) / 1440.0f;
						//Här plocka tid både när inskicat och när ändrar med mouse
						int fromTimeY = Convert.ToInt32(nHourHeight * (sp.FromTime.Hour * 60 + sp.FromTime.Minute)) + height;
						TimeSpan ts = sp.ToTime.Subtract(sp.FromTime);
						
						int toTimeY = Convert.ToInt32(nHourHeight * (sp.ToTime.Hour * 60 + sp.ToTime.Minute));
						Rectangle rc;
						if (iLine3 == 0)
						{
							// No overlaps, so the booking takes the full column width.
							rc = new Rectangle(width * iDay, fromTimeY, width, Convert.ToInt32(ts.TotalMinutes * nHourHeight));
							sp.Pos = new PointF(width * iDay, fromTimeY);
							sp.Size = new SizeF(width, Convert.ToInt32(ts.TotalMinutes * nHourHeight));
						}
						else
						{
							// Splits the column into iLine3+1 lanes. For A 08–10 and B 09–11 on
							// Monday with width 96, both get lanes of 48: A has iLine 0 and sits
							// at x 96, B has iLine 1 and sits at x 144.
							int index = width/(iLine3 + 1);
							rc = new Rectangle(width * iDay + index*iLine, fromTimeY, index, Convert.ToInt32(ts.TotalMinutes * nHourHeight));
							sp.Pos = new PointF(width * iDay + index*iLine, fromTimeY);
							sp.Size = new SizeF(index, Convert.ToInt32(ts.TotalMinutes * nHourHeight));
						}


						g.FillRectangle(new SolidBrush(sp.BgColor), rc);
						// The selected booking gets a red border but no text. During a drag the
						// fill stays at the booking's current time, while the red outline and time
						// label follow the mouse, so the old slot and the drop target show
						// together.
						if (sp.TmpId == objId && sp.SpellType == objType)
						{
							if (objId != 0)
							{
								if (isDraging)
								{
									rc.X = Convert.ToInt32(mousePoint.X) - diffX;
									rc.Y = Convert.ToInt32(mousePoint.Y) - diffY;
									selectedObject = true;
									drawSpellInfo(g, ref rc, sp, isDraging, selectedObject);
								}
								ControlPaint.DrawBorder(g, rc, Color.Red, ButtonBorderStyle.Solid);
							}
						}
						else
						{
							selectedObject = false;
							ControlPaint.DrawBorder3D(g, rc, Border3DStyle.RaisedOuter);
							drawSpellInfo(g, ref rc, sp, isDraging, selectedObject);
						}
						// Icons go into rc, which for a dragged booking is the moved outline.
						drawIcon(g, ref rc, sp.MpType, sp.SpellType, sp.ResId, sp.EmpId);
						// Raised for each drawn booking on every repaint, and the control repaints
						// on every mouse move.
						SpellIsChanged(this, null);
					}
				}
			}
			catch (Exception e)
			{
				
					MessageBox.Show(e.Message, lang.getLngString(1144,StartMDI.settings.Language) + " WeeklyCalendar - bookedSpell", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//hooks your resize event
		private void WeeklyCalendar_Resize(object sender, EventArgs e)
		{
			// A new size changes every column width and pixels-per-minute, so a full repaint
			// recomputes all booking rectangles.
			this.Invalidate();//The resize methods can be added here.
		}
		public void fillCal()
		{
			// Repaints from the current list and activeDate. Callers set Spell and ActiveDate
			// first.
			this.Invalidate();
		}

		/// <summary>
		/// A left press first snapshots the list for undo, before anything can change it. Any
		/// button then selects the first booking in list order whose last painted rectangle
		/// contains the point, records the grab offset and returns. A miss leaves objId 0 and
		/// repaints to drop the red border.
		/// </summary>
		private void WeeklyCalendar_MouseDown(object sender, MouseEventArgs e)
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
						// Cleared for each booking tested, so a press outside every box ends with
						// no selection.
						objId = 0;
						RectangleF spellRect = new RectangleF(sp.Pos, sp.Size);
						if (spellRect.Contains(e.Location))
						{

							// With the box at (200,280) and a press at (250,300), diffX is 50 and
							// diffY is 20.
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
				MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " WeeklyCalendar - WeeklyCalendar_MouseDown", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void WeeklyCalendar_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				ucEmployee emp = new ucEmployee();
				ucResourses res = new ucResourses();
				// A drag ends by moving or copying the selected booking. A plain click selects and
				// may open a context menu.
				if (isDraging)
				{
					foreach (clSpell sp in arSpell)
					{
						if (sp.Status != SpellStatus.Deleted)
						{
							if (objId == sp.TmpId && objType == sp.SpellType)
							{
								string strfrom = "";
								string strto = "";
								TimeSpan diff;
								diff = new TimeSpan();
								// The duration is kept across the move: a booking 08:00–09:30
								// dropped where its top reads 13:15 becomes 13:15–14:45.
								diff = sp.ToTime - sp.FromTime;
								Point posTemp = new Point();
								// The box's top-left, not the mouse point, decides the new start,
								// which is why the grab offset is subtracted.
								posTemp.X = e.Location.X - diffX;
								posTemp.Y = e.Location.Y - diffY;
								getDateAndTimeFromPos(posTemp, ref strfrom, ref strto);
								// Exactly Ctrl alone copies. Ctrl together with another modifier
								// fails this equality and moves the booking instead.
								if (Control.ModifierKeys == Keys.Control)
								{
									clSpell sp2 = new clSpell();
									// The temporary id follows the highest in the list, so it names
									// no other booking and is never 0, which means no selection.
									sp2.TmpId = arSpell.Cast<clSpell>().Max(other => other.TmpId) + 1;
									sp2.Id = clSpell.getNextSpellId(); //id till i databasen
									// Only a placeholder; the next paint replaces Pos and Size
									// from the new times.
									sp2.Pos = e.Location;
									sp2.FromTime = Convert.ToDateTime(strfrom);
									sp2.ToTime = Convert.ToDateTime(strfrom);
									sp2.ToTime = sp2.ToTime.Add(diff);
									sp2.Size = sp.Size;
									sp2.BgColor = sp.BgColor;
									sp2.Status = SpellStatus.Added;
									sp2.SpellName = sp.SpellName;
									sp2.ResourseName = sp.ResourseName;
									sp2.Customer = sp.Customer;
									sp2.Comment = sp.Comment;
								
									sp2.ComId = sp.ComId;
									sp2.ResId = sp.ResId;
									sp2.EmpId = sp.EmpId;
									sp2.CustId = sp.CustId;
									sp2.Break1FromTime = sp.Break1FromTime;
									sp2.Break2FromTime = sp.Break2FromTime;
									sp2.Break3FromTime = sp.Break3FromTime;
									sp2.Break4FromTime = sp.Break4FromTime;
									sp2.Break1ToTime = sp.Break1ToTime;
									sp2.Break2ToTime = sp.Break2ToTime;
									sp2.Break3ToTime = sp.Break3ToTime;
									sp2.Break4ToTime = sp.Break4ToTime;
									sp2.SpellType = sp.SpellType;
									sp2.MpType = sp.MpType;
									// The break must stay right after Add, because continuing a
									// foreach over an ArrayList that was just changed throws.
									arSpell.Add(sp2);
									int index = arSpell.Count;
									isDirty(this, null);
									
									SpellIsChanged(this, null);
									break;
								}
								else
								{
									// The move path does not break, since TmpId together with
									// SpellType picks a single entry.
									sp.Pos = e.Location;
									sp.FromTime = Convert.ToDateTime(strfrom);
									sp.ToTime = Convert.ToDateTime(strfrom);
									sp.ToTime = sp.ToTime.Add(diff);
									// An Added booking keeps Added, and an Unchanged or Updated
									// one becomes Updated. Deleted entries never reach this point.
									if (sp.Status != SpellStatus.Added)
									{
										sp.Status = SpellStatus.Updated;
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
					bool isInCal = false;
					// There is no break, so every booking under the cursor is selected in turn and
					// raises SpellIsSelected. The last one in list order decides objId and
					// objDate.
					foreach (clSpell sp in arSpell)
					{
						if (sp.Status != SpellStatus.Deleted)
						{
							RectangleF spellRec = new RectangleF(sp.Pos, sp.Size);
							if (spellRec.Contains(e.Location))
							{
								isInCal = true;
								// objType keeps the value set on press, which ran first for this
								// same click.
								objId = sp.TmpId;
								objDate = sp.FromTime;
								if (e.Button == MouseButtons.Right)
								{
										contextMenuStrip1.Visible = true;
										Point p = this.PointToScreen(e.Location);
										contextMenuStrip1.Show(p);
								}
								isDraging = false;
								SpellIsSelected(this, sp);
							}

						}
					}
					// A right click on empty grid opens the second menu with printing and
					// templates.
					if (!isInCal)
					{
						if (e.Button == MouseButtons.Right)
						{
							contextMenuStrip2.Visible = true;
							Point p = this.PointToScreen(e.Location);
							contextMenuStrip2.Show(p);
						}
					}
				}
				// Every completed release ends the drag, repaints and takes the redo snapshot.
				// After a drag from 08:00 to 10:00, undo restores 08:00 and redo restores 10:00.
				isDraging = false;
				this.Invalidate();
				createRedoBackup();
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, lang.getLngString(1144, StartMDI.settings.Language) + "  WeeklyCalendar - WeeklyCalendar_MouseUp", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// With the left button down and a selection, Normal bookings enter drag mode. Rule and
		/// Event bookings only get a message. A RegularRule booking matches no branch, so only the
		/// cursor changes. With no button down, it sets the hover cursor and builds the tooltip.
		/// </summary>
		private void WeeklyCalendar_MouseMove(object sender, MouseEventArgs e)
		{
			string strToolTip = "";
			try
			{ 
			if (e.Button == MouseButtons.Left)
			{
				if (objId != 0)
				{
					foreach (clSpell sp in arSpell)
					{
						if (sp.Status != SpellStatus.Deleted && sp.TmpId == objId && sp.SpellType == objType)
						{
							this.Cursor = System.Windows.Forms.Cursors.SizeAll;
							if (sp.SpellType == SpellType.Normal)
							{
								isDraging = true;
								// Pos is overwritten here, but paint recalculates it from the
								// times. The outline is drawn from mousePoint.
								sp.Pos = e.Location;
								mousePoint = e.Location;
							}
							else if (sp.SpellType == SpellType.Rule)
							{

								// The flag limits the message to one showing per move event and is
								// cleared again after the loop.
								if (!alreadyAsktForDelete)
								{
									string message = lang.getLngString(1161,StartMDI.settings.Language);
									string caption = lang.getLngString(1162,StartMDI.settings.Language);
									MessageBoxButtons buttons = MessageBoxButtons.OK;
									result = MessageBox.Show(message, caption, buttons);
									
									alreadyAsktForDelete = true;


								}
							}
							else if (sp.SpellType == SpellType.Event)
							{
								if (!alreadyAsktForDelete)
								{
									string message = lang.getLngString(1319,StartMDI.settings.Language);
									string caption = lang.getLngString(1162,StartMDI.settings.Language);
									MessageBoxButtons buttons = MessageBoxButtons.OK;
									result = MessageBox.Show(message, caption, buttons);
									
									alreadyAsktForDelete = true;


								}
							}
						}

					}
					alreadyAsktForDelete = false;
				}
			}
			else
			{
				
				bool isInCal = false;
				foreach (clSpell sp in arSpell)
				{
					if (sp.Status != SpellStatus.Deleted)
					{
						// Hovering clears objId for each booking tested, so the selection comes
						// only from the press and release handlers. While the booking's menu is
						// open it is kept for the menu's items (Mono sends a move after the click).
						if (!contextMenuStrip1.Visible) objId = 0;
						RectangleF spellRec = new RectangleF(sp.Pos, sp.Size);
						if (spellRec.Contains(e.Location))
						{
							this.Cursor = System.Windows.Forms.Cursors.Hand;
							// The first booking under the cursor wins, because of the break.
							// Labels come from the language table, dates are shown as yy-MM-dd and
							// times as HH:mm.
							strToolTip = lang.getLngString(1070,StartMDI.settings.Language) + ":" + sp.SpellName.Trim() + "\n";
							strToolTip += lang.getLngString(1006,StartMDI.settings.Language) + ":" + sp.FromTime.ToString("yy-MM-dd").Trim() + "\n";
							strToolTip += "kl: " + sp.FromTime.ToString("HH:mm") + "\n\n";
							strToolTip += lang.getLngString(1007, StartMDI.settings.Language) + ":" + sp.ToTime.ToString("yy-MM-dd").Trim() + "\n";
							strToolTip += "kl: " + sp.ToTime.ToString("HH:mm") + "\n\n";
							strToolTip += lang.getLngString(1129, StartMDI.settings.Language) + ":" + sp.ResourseName.ToString().Trim() + "\n";
							strToolTip += lang.getLngString(1128, StartMDI.settings.Language) + ":" + sp.Customer.ToString().Trim() + "\n";
							strToolTip += "Info:" + sp.Comment.ToString().Trim() + "\n";
							isInCal = true;
							break;
						}
						else
						{
							// Reset for each booking missed before a hit, so the cursor ends as
							// Hand only over a booking.
							this.Cursor = System.Windows.Forms.Cursors.Default;
						}

					}
					else
					{
						isInCal = false;
					}
				}
				if (isInCal)
				{
					if (showInfoBoxInCalender)
					{
						toolTip2.Show(strToolTip,this);
						toolTip2.Active = true;
					}
				}
				else
				{
						// Leaving every booking deactivates the tooltip and clears its text.
						toolTip2.Active = false;
						toolTip2.SetToolTip(this, "");
				}

			}
			// Every move repaints the whole control. This is what makes the drag outline follow
			// the mouse.
			this.Invalidate();
			}
			catch (Exception er) 
			{
				MessageBox.Show(er.Message, lang.getLngString(1144, StartMDI.settings.Language) + "  WeeklyCalendar - WeeklyCalendar_MouseMove", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Deletes the selected booking according to its kind. index counts every entry, deleted
		/// ones included, so it stays equal to the entry's position in arSpell.
		/// </summary>
		private void CalenderToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			int index = 0;
			try
			{
				foreach (clSpell sp in arSpell)
				{
					if (sp.Status != SpellStatus.Deleted)
					{
						if (objId == sp.TmpId && sp.SpellType == SpellType.Normal)
						{
							isDirty(this, null);
							// Unchanged and Updated bookings stay in the list marked Deleted. Any
							// other status is removed outright, and the loop ends at once because
							// the list has just changed.
							if (sp.Status == SpellStatus.Updated || sp.Status == SpellStatus.Unchanged)
							{
								sp.Status = SpellStatus.Deleted;
							}
							else
							{
								arSpell.RemoveAt(index);
								break;
							}
						}
						else if (objId == sp.TmpId && sp.SpellType == SpellType.Rule ||
						sp.SpellType == SpellType.RegularRule && sp.FromTime == objDate)
						{
							if (!alreadyAsktForDelete)
							{
								se.alvotix.FreeManPlan.UserControls.dlgDeleteSpell fm = new se.alvotix.FreeManPlan.UserControls.dlgDeleteSpell();
								DialogResult dr = fm.ShowDialog();
								if (dr == DialogResult.OK)
								{ 
									clRepSpell repSp = new se.alvotix.FreeManPlan.clRepSpell();
									// The dialog gives three choices: delete the whole series,
									// delete from this date on, or delete this day only. The first
									// two call clRepSpell and then mark every list entry with the
									// same Id and a repeating type as Deleted, the second only
									// those from this booking's start on.
									if (fm.rbDelAll.Checked)
									{
										repSp.delRepSpell(sp.Id);
										foreach(clSpell s1 in arSpell)
										{
											if(sp.Id == s1.Id && (s1.SpellType == SpellType.Rule || s1.SpellType == SpellType.RegularRule))
											{
												s1.Status = SpellStatus.Deleted;
											}
										}
									}
									else if (fm.rbDelRuleFromThisDate.Checked)
									{
										repSp.endRepSpellFromThisDay(sp);
										foreach(clSpell s1 in arSpell)
										{
											if(sp.Id == s1.Id && (s1.SpellType == SpellType.Rule || s1.SpellType == SpellType.RegularRule))
											{
												if(s1.FromTime >= sp.FromTime)
												{
													s1.Status = SpellStatus.Deleted;
												}
											}
										}
									}
									else if (fm.rbDelForThisDay.Checked)
									{
										repSp.delRepSpellForThisDay(sp);
										sp.Status = SpellStatus.Deleted;
									}
								}

								fm.closeDialog();
								alreadyAsktForDelete = true;
							}
						}
						else if (objId == sp.TmpId && sp.SpellType == SpellType.Event)
						{
							// Events owned by the ManPlanUser type are refused with a message and
							// the method returns.
							if(sp.MpType == ManPlanType.ManPlanUser)
							{
									
								MessageBox.Show(lang.getLngString(1318, StartMDI.settings.Language),lang.getLngString(1116,StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
							if (!alreadyAsktForDelete)
							{
								string message = lang.getLngString(1285,StartMDI.settings.Language);
								string caption = lang.getLngString(1116,StartMDI.settings.Language);
								MessageBoxButtons buttons = MessageBoxButtons.YesNo;
								result = MessageBox.Show(message, caption, buttons);
								alreadyAsktForDelete = true;


							}
							// The remote delete is tried first and any failure is shown. The local
							// delEvent call and the Deleted mark follow whether or not the remote
							// call succeeded.
							if (result == DialogResult.Yes)
							{
								clEvent ev = new clEvent();

								se.alvotix.FreeManPlan.Communicator.Messages udsM = new se.alvotix.FreeManPlan.Communicator.Messages();
								bool ok = udsM.delEvent(sp.ComId,sp.Id, ref webresult);
								if(!ok)
								{
									if(webresult.err == ErrorType.Exception)
									{
										MessageBox.Show(webresult.msg, lang.getLngString(1144,StartMDI.settings.Language) + " btnAddNeed_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
									else
									{
										MessageBox.Show(lang.getLngString(webresult.res, StartMDI.settings.Language),lang.getLngString(1116,StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Information);
									}
								}
								ev.delEvent(sp.Id);
								sp.Status = SpellStatus.Deleted;
							}
						}
					}
					index++;
				}
				// Clearing the flag lets the next menu click ask again.
				alreadyAsktForDelete = false;
				this.Invalidate();
			}
			catch (Exception e2)
			{
				MessageBox.Show(e2.Message, lang.getLngString(1144, StartMDI.settings.Language) + " WeeklyCalendar - CalenderToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Turns a point in client coordinates into a "yyyy-MM-dd HH:mm" start string, returned in
		/// strfrom. The column is X/(Width/8), and the minutes are (Y − 40) divided by
		/// pixels-per-minute. Every caller here reads only the first string. On an exception the
		/// message is shown and both ref strings keep their incoming values.
		/// </summary>
		private void getDateAndTimeFromPos(Point e, ref string strfrom, ref string strto)
		{
			try
			{
				TimeSpan ts;
				ts = new TimeSpan();
				DateTime dt = DateTime.Now;
				dt = DateTime.Now;
				DateTime dtFrom;
				dtFrom = new DateTime();
				DateTime dtEnd;
				dtEnd = new DateTime();
				// dtFrom is the week's first date as cal returns it, and column 1 maps to it. A
				// point in the hour column gives column 0, which is the day before.
				cal.getDatesInWeek(activeDate, ref dtFrom, ref dtEnd);
				int oneDayWidth = this.Width / 8;
				int height = 40;
				float hourHeight2 = (this.Height - height) / 1440.0f;
				Point evaluep = new Point(e.X, e.Y);
				Point p;
				p = new Point();
				p = evaluep;
				int columnNo = Convert.ToInt32(p.X / oneDayWidth);
				// With a 772×514 control, the point (350,208) gives column 350/96 = 3 and (208 −
				// 40)/0.329 ≈ 510.4 minutes, so hour 8 and minute 30.
				int hour = Convert.ToInt32(Math.Truncate(((p.Y - height) / hourHeight2) / 60));

				// ts is a zero TimeSpan, so the second string carries the start hour. A snap from
				// minute 52 or later sets it two hours later.
				int hourTo = hour + Convert.ToInt32(ts.Hours);
				int min = Convert.ToInt32(Math.Truncate(((p.Y - height) / hourHeight2) % 60));
				int minTo = Convert.ToInt32(ts.Minutes);
				
				
				// Snaps to the nearest quarter hour. Minutes 0–7 become 00, 8–22 become 15, 23–37
				// become 30, 38–51 become 45, and 52–59 roll to the next hour: 08:53 gives 09:00,
				// 08:37 gives 08:30 and 08:38 gives 08:45.
				if(StartMDI.settings.SnapToGrid)
				{
					if(min >= 52 || min <= 7)
					{
						if(min >= 52)
						{
							hour++;
							hourTo = hour + 2;
						}
						min = 0;
					}
					if(min > 7 && min <= 22)
					{
						min = 15;
					}
					if(min > 22 && min <= 37)
					{
						min = 30;
					}
					if(min > 37 && min <= 51)
					{
						min = 45;
					}
				}
				// A position below or above the grid, or a snap past 23:59, wraps the hour into the
				// next or previous day column.
				if (hour >= 24)
				{ 
					columnNo++;
					hour = hour - 24;
				}
				if (hour < 0)
				{
					columnNo--;
					hour = hour + 24;
				}
				string minute1 = "";
				string minute2 = "";

				if (hour < 10)
				{
					minute1 = "0" + hour.ToString();
				}
				else
				{
					minute1 = hour.ToString();
				}
				if (min < 10)
				{
					minute2 = "0" + min.ToString();
				}
				else
				{
					minute2 = min.ToString();
				}
				string minute3 = "";
				string minute4 = "";
				if (hourTo < 10)
				{
					minute3 = "0" + hourTo.ToString();
				}
				else
				{
					minute3 = hourTo.ToString();
				}
				if (min < 10)
				{
					minute4 = "0" + minTo.ToString();
				}
				else
				{
					minute4 = minTo.ToString();
				}
				// Callers parse this string back with Convert.ToDateTime, so the yyyy-MM-dd HH:mm
				// layout has to stay.
				string strfrom2 = dtFrom.AddDays(columnNo-1).ToString("yyyy-MM-dd") + " " + minute1 + ":" + minute2;
				string strto2 = dtFrom.AddDays(columnNo-1).ToString("yyyy-MM-dd") + " " + minute3 + ":" + minute4;

				strfrom = strfrom2;
				strto = strto2;
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, lang.getLngString(1144, StartMDI.settings.Language) + " WeeklyCalendar - getDateAndTimeFromPos", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Passes the selected booking to the host by type: Normal raises ChangeSpell, Rule raises
		/// ChangeRepSpell and Event raises ChangeEvent. A RegularRule booking raises nothing.
		/// </summary>
		private void ändraToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach (clSpell sp in arSpell)
			{
				if (sp.Status != SpellStatus.Deleted)
				{
					if (objId == sp.TmpId && sp.SpellType == SpellType.Normal)
					{
						ChangeSpell.Invoke(this, sp);
						break;
					}
					else if (objId == sp.TmpId && sp.SpellType == SpellType.Rule)
					{
						ChangeRepSpell.Invoke(this, sp);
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
		/// Only Normal bookings raise ShowProperies; other types do nothing.
		/// </summary>
		private void egenskaperToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach (clSpell sp in arSpell)
			{
				if (sp.Status != SpellStatus.Deleted &&
					objId == sp.TmpId && sp.SpellType == SpellType.Normal)
				{
					ShowProperies.Invoke(this, sp);
					break;
				}
			}
			this.Invalidate();
		}

		/// <summary>
		/// Prints the week grid in the top half of the margin box and a text line per booking below
		/// it. Unlike the screen, the header row starts at the left margin with an empty cell over
		/// the hour column, so eight cells follow. The Monday offset is worked out as in the paint
		/// method.
		/// </summary>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			Rectangle rcTop;
			rcTop = new Rectangle();
			rcTop = e.MarginBounds;
			rcTop.Height = rcTop.Height/2;
			LinearGradientBrush lgb;
			Rectangle r1 = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, rcTop.Width, rcTop.Height);
			lgb = new LinearGradientBrush(new Point(r1.X, e.MarginBounds.Y), new Point(e.MarginBounds.X + rcTop.Width, e.MarginBounds.Y + rcTop.Height),
				Color.DarkGray, Color.White);
		

			Pen p = new Pen(Brushes.Black);
			e.Graphics.FillRectangle(lgb,  rcTop);
			Rectangle rcHour = new Rectangle(0,40, rcTop.Width, rcTop.Height-40);
			printCalHour(e, rcTop);

			int width = rcTop.Width / 8;
			int height = 40;
			int offset = 0;
			Rectangle rcHeader = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, width, height);

			if (activeDate.DayOfWeek == DayOfWeek.Monday)
			{
				offset = 0;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Tuesday)
			{
				offset = -1;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Wednesday)
			{
				offset = -2;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Thursday)
			{
				offset = -3;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Friday)
			{
				offset = -4;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Saturday)
			{
				offset = -5;
			}
			if (activeDate.DayOfWeek == DayOfWeek.Sunday)
			{
				offset = -6;
			}
			//sätt språk
			printCalHeaders(e, ref rcHeader, "");
			e.Graphics.DrawLine(p, rcHeader.X, e.MarginBounds.Y + height, rcHeader.X, rcTop.Height + e.MarginBounds.Y);
			printCalHeaders(e, ref rcHeader, lang.getLngString(1034, StartMDI.settings.Language) + " " + activeDate.AddDays(offset).ToString("dd")); //måndag
			e.Graphics.DrawLine(p, rcHeader.X, e.MarginBounds.Y + height, rcHeader.X, rcTop.Height + e.MarginBounds.Y);
			
			printCalHeaders(e, ref rcHeader, lang.getLngString(1035, StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 1).ToString("dd")); //tisdag
			e.Graphics.DrawLine(p, rcHeader.X, e.MarginBounds.Y + height, rcHeader.X, rcTop.Height + e.MarginBounds.Y);
			
			printCalHeaders(e, ref rcHeader, lang.getLngString(1036,StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 2).ToString("dd")); //onsdag
			e.Graphics.DrawLine(p, rcHeader.X, e.MarginBounds.Y + height, rcHeader.X, rcTop.Height + e.MarginBounds.Y);
			
			printCalHeaders(e, ref rcHeader, lang.getLngString(1037, StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 3).ToString("dd")); //torsdag
			e.Graphics.DrawLine(p, rcHeader.X, e.MarginBounds.Y + height, rcHeader.X, rcTop.Height + e.MarginBounds.Y);
			
			printCalHeaders(e, ref rcHeader, lang.getLngString(1038, StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 4).ToString("dd")); //fredag
			e.Graphics.DrawLine(p, rcHeader.X, e.MarginBounds.Y + height, rcHeader.X, rcTop.Height + e.MarginBounds.Y);
			
			printCalHeaders(e, ref rcHeader, lang.getLngString(1039, StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 5).ToString("dd")); //lördag
			e.Graphics.DrawLine(p, rcHeader.X, e.MarginBounds.Y + height, rcHeader.X, rcTop.Height + e.MarginBounds.Y);
			// Sunday's cell is stretched to the right margin, taking the remainder of the integer
			// division.
			rcHeader.Width = rcTop.Width + e.MarginBounds.X - rcHeader.X;
			printCalHeaders(e, ref rcHeader, lang.getLngString(1040, StartMDI.settings.Language) + " " + activeDate.AddDays(offset + 6).ToString("dd")); //söndag
			e.Graphics.DrawLine(p, rcHeader.X, e.MarginBounds.Y + height, rcHeader.X, rcTop.Height + e.MarginBounds.Y);
			printWeekend(e, rcTop);
			if (ShowNormalSpellTimeInCalendar)
			{
				printSpellTime(e, rcTop);
			}
			if (arSpell != null)
			{
				printBookedSpell(e, rcTop, arSpell);
			}
		}
		/// <summary>
		/// Works like bookedSpell but on page coordinates, and also writes each booking as a text
		/// line below the grid. Everything goes on the one page this event prints, since
		/// HasMorePages stays false.
		/// </summary>
		private void printBookedSpell(System.Drawing.Printing.PrintPageEventArgs g, Rectangle r, ArrayList spell)
		{
			PointF printPointForSpell = new PointF(g.MarginBounds.X, r.Height + 20 + g.MarginBounds.Y);
			try
			{
				int height = 40;
				int width = r.Width / 8;
				int iDay = 0;
				int iNumber = 0;
				int iLine = 0;
				int iLine2 = 0;
				int iLine3 = 0;
				int iLine4 = 0;
				bool isCross = false;
				// Sorts the shared list in place in the order its elements compare. This changes
				// the list's order on screen too, which affects lane order and which booking a
				// press finds first.
				spell.Sort();
				foreach (clSpell sp in spell)
				{
					if (sp.Status != SpellStatus.Deleted)
					{
						iNumber++;
						iLine = 0;
						iLine3 = -1;
						iLine2 = 0;
						foreach (clSpell spchk in spell)
						{
							if (spchk.Status != SpellStatus.Deleted)
							{

								isCross = false;
								iLine2++;
								if (sp.FromTime > spchk.FromTime && sp.FromTime < spchk.ToTime)
								{
									isCross = true;
								}
								if (sp.ToTime < spchk.ToTime && sp.ToTime > spchk.FromTime)
								{
									isCross = true;
								}
								if (sp.FromTime < spchk.FromTime && sp.ToTime > spchk.FromTime)
								{
									isCross = true;
								}
								if (sp.FromTime == spchk.FromTime || sp.ToTime == spchk.ToTime)
								{
									isCross = true;
								}
								if (isCross)
								{
									iLine3++;
									if (iLine2 < iNumber)
									{
										iLine++;
									}
								}
							}
						}

						switch (sp.FromTime.DayOfWeek)
						{
							case DayOfWeek.Monday:
								iDay = 1;
								break;
							case DayOfWeek.Tuesday:
								iDay = 2;
								break;
							case DayOfWeek.Wednesday:
								iDay = 3;
								break;
							case DayOfWeek.Thursday:
								iDay = 4;
								break;
							case DayOfWeek.Friday:
								iDay = 5;
								break;
							case DayOfWeek.Saturday:
								iDay = 6;
								break;
							case DayOfWeek.Sunday:
								iDay = 7;
								break;
						}
						float nHourHeight;
						nHourHeight = (r.Height - height) / 1440.0f;
						//Här plocka tid både när inskicat och när ändrar med mouse
						int fromTimeY = Convert.ToInt32(nHourHeight * (sp.FromTime.Hour * 60 + sp.FromTime.Minute)) + height;
						TimeSpan ts = sp.ToTime.Subtract(sp.FromTime);
						
						int toTimeY = Convert.ToInt32(nHourHeight * (sp.ToTime.Hour * 60 + sp.ToTime.Minute));
						Rectangle rc;
						if (iLine3 == 0)
						{
							rc = new Rectangle(width * iDay + g.MarginBounds.X, fromTimeY + g.MarginBounds.Y, width, Convert.ToInt32(ts.TotalMinutes * nHourHeight));
							// This overwrites sp.Pos and sp.Size with page coordinates, so
							// on-screen hit tests use them until the next screen paint.
							sp.Pos = new PointF(width * iDay + g.MarginBounds.X, fromTimeY + g.MarginBounds.Y);
							sp.Size = new SizeF(width, Convert.ToInt32(ts.TotalMinutes * nHourHeight));
						}
						else
						{
							int index = width/(iLine3 + 1);
							rc = new Rectangle(width * iDay + index*iLine + g.MarginBounds.X, fromTimeY +  g.MarginBounds.Y, index, Convert.ToInt32(ts.TotalMinutes * nHourHeight));
							sp.Pos = new PointF(width * iDay + index*iLine + g.MarginBounds.X, fromTimeY);
							sp.Size = new SizeF(index, Convert.ToInt32(ts.TotalMinutes * nHourHeight));
						}


						g.Graphics.FillRectangle(new SolidBrush(sp.BgColor), rc);
						if (sp.TmpId == objId && sp.SpellType == objType)
						{
							if (objId != 0)
							{
								if (isDraging)
								{
									rc.X = Convert.ToInt32(mousePoint.X) - diffX;
									rc.Y = Convert.ToInt32(mousePoint.Y) - diffY;
									selectedObject = true;
									drawSpellInfo(g.Graphics, ref rc, sp, isDraging, selectedObject);
								}
								ControlPaint.DrawBorder(g.Graphics, rc, Color.Red, ButtonBorderStyle.Solid);
							}
						}
						else
						{
							selectedObject = false;
							ControlPaint.DrawBorder3D(g.Graphics, rc, Border3DStyle.RaisedOuter);
							drawSpellInfo(g.Graphics, ref rc, sp, isDraging, selectedObject);
						}
						drawIcon(g.Graphics, ref rc, sp.MpType, sp.SpellType, sp.ResId, sp.EmpId);
				
						//skriv ut under veckochemat
						Rectangle rcHeader3 = new Rectangle(g.MarginBounds.X, g.MarginBounds.Y, width, height);
						Calendar myCal =CultureInfo.InvariantCulture.Calendar;
						// The week number is drawn into the first header cell once per booking,
						// from that booking's own FromTime.
						printCalHeaders(g, ref rcHeader3, "V." +
							myCal.GetWeekOfYear(
							sp.FromTime,
							CalendarWeekRule.FirstDay,
							DayOfWeek.Monday).ToString()); 
						// Writes one line and moves printPointForSpell down by its height, so the
						// lines stack below the grid starting 20 units under it.
						printSpellInfo(g, ref printPointForSpell, sp);
						printHeader(g);
					
					}

				}
			}
			catch (Exception e)
			{
				
				MessageBox.Show(e.Message, lang.getLngString(1144,StartMDI.settings.Language) + " WeeklyCalendar - bookedSpell", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Same parsing and shading as drawSpellTime, applied to the printed grid r and offset by
		/// the page margins.
		/// </summary>
		private void printSpellTime(System.Drawing.Printing.PrintPageEventArgs g, Rectangle r)
		{
			int width = r.Width/8;
			int heigth = 40;
			float hourHeight1 = (r.Height - heigth) / 1440.0f;
			int fromTimeHour = 0;
			int fromTimeMinute = 0;
			int toTimeHour = 0;
			int toTimeMinute = 0;
			if(StartMDI.settings.NormalSpellTimeFrom != "")
			{
				int FILength = StartMDI.settings.NormalSpellTimeFrom.IndexOf(":");
				fromTimeHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(0,FILength));
				fromTimeMinute = Convert.ToInt32(StartMDI.settings.NormalSpellTimeFrom.Substring(FILength + 1,StartMDI.settings.NormalSpellTimeFrom.Length - FILength - 1));
			}
			if(StartMDI.settings.NormalSpellTimeTo != "")
			{
				int TILength = StartMDI.settings.NormalSpellTimeTo.IndexOf(":");
				toTimeHour = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(0,TILength));
				toTimeMinute = Convert.ToInt32(StartMDI.settings.NormalSpellTimeTo.Substring(TILength + 1,StartMDI.settings.NormalSpellTimeTo.Length - TILength - 1));
			}
			int spellFromHourHeight = Convert.ToInt32(hourHeight1 * (fromTimeHour * 60 + fromTimeMinute));
			int spellToHourHeight = Convert.ToInt32(hourHeight1 * (toTimeHour * 60 + toTimeMinute));
			Rectangle normalTimeFrom;
			normalTimeFrom = new Rectangle(g.MarginBounds.X, heigth + g.MarginBounds.Y, r.Width + g.MarginBounds.Y, spellFromHourHeight);
			g.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(125,255,255,255)),normalTimeFrom);
			Rectangle normalTimeTo;
			normalTimeTo = new Rectangle(g.MarginBounds.X, spellToHourHeight + heigth + g.MarginBounds.Y, r.Width + g.MarginBounds.X, r.Height + g.MarginBounds.Y);
			g.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(125,255,255,255)),normalTimeTo);
		}
		/// <summary>
		/// Tints from the seventh cell, Saturday, to r's right edge, below the 40-unit header, with
		/// the same translucent orange as on screen.
		/// </summary>
		private void printWeekend(System.Drawing.Printing.PrintPageEventArgs g, Rectangle rc)
		{
			int width = rc.Width / 8;
			int height = 40;
			Rectangle rcWeekend;
			rcWeekend = new Rectangle(width * 6+ g.MarginBounds.X, height+ g.MarginBounds.Y, rc.Width - width * 6, rc.Height - height);
			g.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(40, 255, 128, 0)), rcWeekend);
		}
		/// <summary>
		/// Builds one tab-separated line: date, start and end time, name, resource, customer and
		/// comment. It advances the point by the measured height. A null text field makes Trim
		/// throw, which the caller's catch shows.
		/// </summary>
		private void printSpellInfo(System.Drawing.Printing.PrintPageEventArgs g, ref PointF rc, clSpell sp)
		{
			// Draw the object's caption
			string strOut;
			strOut = sp.FromTime.ToString("yyyy-MM-dd HH:mm") + " - "  + sp.ToTime.ToString("HH:mm") + "\t" + sp.SpellName.Trim() + "\t" + sp.ResourseName.Trim() + "\t" + sp.Customer.Trim() + "\t"  + sp.Comment.Trim();
			// Measure the caption
			SizeF captionSize = g.Graphics.MeasureString(strOut, this.Font);

			// Draw the object's caption
			g.Graphics.DrawString(strOut, this.Font, Brushes.Black, rc);
			// Translate the points
			rc.Y = (rc.Y + captionSize.Height);
		}
		/// <summary>
		/// Draws the localized title 30 units above the top margin in a 16-point font. It is called
		/// once per booking and draws at the same place each time.
		/// </summary>
		private void printHeader(System.Drawing.Printing.PrintPageEventArgs g) 
		{
			string caption = lang.getLngString(1159,StartMDI.settings.Language);
			// Create the font
			Font headerFont = new Font("", 16);
			// Measure Text
			g.Graphics.MeasureString(caption, headerFont);
			// Draw the object's caption
			g.Graphics.DrawString(caption, headerFont, Brushes.Black, g.MarginBounds.X, g.MarginBounds.Y - 30);
		}
		/// <summary>
		/// Fills and outlines one printed header cell, then steps rc one eighth of the margin width
		/// to the right.
		/// </summary>
		private void printCalHeaders(System.Drawing.Printing.PrintPageEventArgs g, ref Rectangle rc, string caption)
		{
			LinearGradientBrush brush;
			brush = new LinearGradientBrush(new Point(g.MarginBounds.Top),
				new Point(g.MarginBounds.X, g.MarginBounds.Y),
				Color.DarkBlue, Color.White);
			g.Graphics.FillRectangle(brush, rc);
			ControlPaint.DrawBorder(g.Graphics, rc, Color.Black, ButtonBorderStyle.Solid);
			SizeF textSize = g.Graphics.MeasureString(caption, this.Font);
			g.Graphics.DrawString(caption, this.Font, Brushes.Black, rc.X + (rc.Width - textSize.Width) / 2, rc.Height / 2 - textSize.Height / 2 + g.MarginBounds.X);
			rc.Offset(g.MarginBounds.Width / 8, 0);
		}
		/// <summary>
		/// Draws the printed hour lines, starting 40 units below the top margin and spaced (height
		/// − 40)/24. Each label is drawn above its line, offset by its measured height.
		/// </summary>
		private void printCalHour(System.Drawing.Printing.PrintPageEventArgs g, Rectangle rcHour)
		{
			Pen p = new Pen(Brushes.Black);
			Pen p2 = new Pen(Brushes.White);
			LinearGradientBrush brush;
			brush = new LinearGradientBrush(new Point(g.MarginBounds.Top),
				new Point(g.MarginBounds.X, g.MarginBounds.Y),
				Color.Gray, Color.White);
			float y = g.MarginBounds.Y + 40;
			float h =(rcHour.Height - 40)/24f;
			for (int i = -1; i <= 24; i++)
			{
				if (i == 24) //dra sista linjen
				{
					g.Graphics.DrawLine(p, g.MarginBounds.X, g.MarginBounds.Y + 40, g.MarginBounds.Right, g.MarginBounds.Top + 40);
				}
				else
				{
					g.Graphics.DrawLine(p, g.MarginBounds.X, y, g.MarginBounds.Right , y);
				}
				SizeF textSize = g.Graphics.MeasureString(i.ToString() + ".00", this.Font);
				if (i < 10)
				{
					g.Graphics.DrawString("0" + i.ToString() + ".00", this.Font, p2.Brush, g.MarginBounds.X + 5, y - textSize.Height);
				}
				else
				{
					g.Graphics.DrawString(i.ToString() + ".00", this.Font, p2.Brush, g.MarginBounds.X + 5, y - textSize.Height );
				}
				y += h;
			}
		}
		/// <summary>
		/// Both the print dialog and the page setup dialog must return OK; cancelling either prints
		/// nothing. EnableMetric makes the setup dialog convert margins between millimetres and
		/// hundredths of an inch.
		/// </summary>
		public void skrivUtVeckochemaToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			printDialog1.Document = printDocument1;
			DialogResult result = printDialog1.ShowDialog();
			if (result == DialogResult.OK)
			{
				pageSetupDialog1.EnableMetric = true;
				pageSetupDialog1.Document = printDocument1;
				DialogResult result2 = pageSetupDialog1.ShowDialog();
				if (result2 == DialogResult.OK)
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
			SaveAsTemplate sat = new SaveAsTemplate();
			// The dialog gets the live list itself, not a copy.
			sat.Spell = arSpell;
			// ett dialogfönster som sparar själva mallen
			sat.ShowDialog();
		}
		private void användChemamallToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GetTemplate gt = new GetTemplate();
			gt.UseTemplateOnDay = activeDate;
			// ReloadCalender is raised however the dialog was closed.
			gt.ShowDialog();
			ReloadCalender(this, null);
		}
		private void förhandsgranskaUtskriftToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same dialog sequence as printing, but the result goes to the preview window instead
			// of the printer.
			printDialog1.Document = printDocument1;
			DialogResult result = printDialog1.ShowDialog();
			if (result == DialogResult.OK)
			{
				pageSetupDialog1.EnableMetric = true;
				pageSetupDialog1.Document = printDocument1;
				DialogResult result2 = pageSetupDialog1.ShowDialog();
				if (result2 == DialogResult.OK)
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
		/// Applies the language table to the menus and the tooltip title. Items not listed here
		/// keep their designer texts.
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
		private void publiceraPåManplanseToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Normal bookings go to ChangeSpell and events to ChangeEvent. For a Rule booking whose
		/// start equals objDate, it opens a comment dialog filled with that occurrence's stored
		/// comment and saves the text on OK. ReloadCalender is raised after the loop in every case
		/// that does not throw.
		/// </summary>
		private void kommentarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int index = 0;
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
						else if (objId == sp.TmpId && sp.SpellType == SpellType.Rule &&
							sp.FromTime == objDate)
						{
							if (!alreadyAsktForDelete)
							{
								se.alvotix.FreeManPlan.UserControls.dlgCommentToSpell fm = new se.alvotix.FreeManPlan.UserControls.dlgCommentToSpell();
								clRepSpell repSp = new clRepSpell();
								fm.tbComment.Text = repSp.CheckForMessageForThisRepSpell(sp.Id,objDate);
								DialogResult dr = fm.ShowDialog();
								if (dr == DialogResult.OK)
								{ 
									repSp.saveComment(sp,fm.tbComment.Text);
								}

								fm.closeDialog();
								alreadyAsktForDelete = true;
							}
						}
						else if (objId == sp.TmpId && sp.SpellType == SpellType.Event)
						{
							ChangeEvent(this, sp);
							break;
						}
					}

					index++;
				}
				alreadyAsktForDelete = false;
				ReloadCalender(this, null);
			}
			catch (Exception e2)
			{
				MessageBox.Show(e2.Message, lang.getLngString(1144, StartMDI.settings.Language) + " WeeklyCalendar - CalenderToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Closing either menu resets the cursor and reruns the load step, which reapplies the
		/// texts.
		/// </summary>
		private void contextMenuStrip2_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			Cursor = Cursors.Default;
			WeeklyCalendar_Load(this, null);
		}

		private void contextMenuStrip1_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			Cursor = Cursors.Default;
			WeeklyCalendar_Load(this, null);
		}
		/// <summary>
		/// Refills the same list object with copies of the redo snapshot, so the host's reference
		/// stays valid and the snapshot survives later edits. Calling it twice gives the same
		/// state. An empty snapshot leaves the list untouched.
		/// </summary>
		public void redo()
		{
			if (redoArSpell.Count == 0)
			{
				return;
			}
			arSpell.Clear();
			foreach (clSpell sp  in redoArSpell)
			{
				clSpell sp2 = new clSpell();
				sp2.TmpId = sp.TmpId;
				sp2.Id = sp.Id; //id till i databasen
				sp2.Pos = sp.Pos;
				sp2.FromTime = sp.FromTime;
				Console.WriteLine("Återläsning: Fromtime = " + sp2.FromTime.ToString());
				sp2.ToTime = sp.ToTime;
				sp2.Size = sp.Size;
				sp2.BgColor = sp.BgColor;
				sp2.Status = sp.Status;
				sp2.SpellName = sp.SpellName;
				sp2.ResourseName = sp.ResourseName;
				sp2.Customer = sp.Customer;
				sp2.Comment = sp.Comment;
				
				sp2.ComId = sp.ComId;
				sp2.ResId = sp.ResId;
				sp2.EmpId = sp.EmpId;
				sp2.CustId = sp.CustId;
				sp2.Break1FromTime = sp.Break1FromTime;
				sp2.Break2FromTime = sp.Break2FromTime;
				sp2.Break3FromTime = sp.Break3FromTime;
				sp2.Break4FromTime = sp.Break4FromTime;
				sp2.Break1ToTime = sp.Break1ToTime;
				sp2.Break2ToTime = sp.Break2ToTime;
				sp2.Break3ToTime = sp.Break3ToTime;
				sp2.Break4ToTime = sp.Break4ToTime;
				sp2.SpellType = sp.SpellType;
				sp2.MpType = sp.MpType;
				arSpell.Add(sp2);
			}
			WeeklyCalendar_Load(this, null);
		}
		/// <summary>
		/// Same as redo but from the snapshot taken at the last left press. A new press replaces
		/// it, so only one step can be undone.
		/// </summary>
		public void undo()
		{
			if (undoArSpell.Count == 0)
			{
				return;
			}
			arSpell.Clear();
			foreach (clSpell sp  in undoArSpell)
			{
				clSpell sp2 = new clSpell();
				sp2.TmpId = sp.TmpId;
				sp2.Id = sp.Id; //id till i databasen
				sp2.Pos = sp.Pos;
				sp2.FromTime = sp.FromTime;
				Console.WriteLine("Återläsning: Fromtime = " + sp2.FromTime.ToString());
				sp2.ToTime = sp.ToTime;
				sp2.Size = sp.Size;
				sp2.BgColor = sp.BgColor;
				sp2.Status = sp.Status;
				sp2.SpellName = sp.SpellName;
				sp2.ResourseName = sp.ResourseName;
				sp2.Customer = sp.Customer;
				sp2.Comment = sp.Comment;
				
				sp2.ComId = sp.ComId;
				sp2.ResId = sp.ResId;
				sp2.EmpId = sp.EmpId;
				sp2.CustId = sp.CustId;
				sp2.Break1FromTime = sp.Break1FromTime;
				sp2.Break2FromTime = sp.Break2FromTime;
				sp2.Break3FromTime = sp.Break3FromTime;
				sp2.Break4FromTime = sp.Break4FromTime;
				sp2.Break1ToTime = sp.Break1ToTime;
				sp2.Break2ToTime = sp.Break2ToTime;
				sp2.Break3ToTime = sp.Break3ToTime;
				sp2.Break4ToTime = sp.Break4ToTime;
				sp2.SpellType = sp.SpellType;
				sp2.MpType = sp.MpType;
				arSpell.Add(sp2);
			}
			WeeklyCalendar_Load(this, null);
		}
		/// <summary>
		/// Copies each field by hand. A field added to clSpell has to be added to all five copy
		/// blocks (Ctrl-copy, undo, redo and both backups), or drags and undo will drop it.
		/// </summary>
		private void createUndoBackup()
		{
			undoArSpell.Clear();
			foreach (clSpell sp in arSpell)
			{
				clSpell sp2 = new clSpell();
				sp2.TmpId = sp.TmpId;
				sp2.Id = sp.Id; //id till i databasen
				sp2.Pos = sp.Pos;
				sp2.FromTime = sp.FromTime;
				Console.WriteLine("Backup:Fromtime = " + sp2.FromTime.ToString());
				sp2.ToTime = sp.ToTime;
				sp2.Size = sp.Size;
				sp2.BgColor = sp.BgColor;
				sp2.Status = sp.Status;
				sp2.SpellName = sp.SpellName;
				sp2.ResourseName = sp.ResourseName;
				sp2.Customer = sp.Customer;
				sp2.Comment = sp.Comment;
				
				sp2.ComId = sp.ComId;
				sp2.ResId = sp.ResId;
				sp2.EmpId = sp.EmpId;
				sp2.CustId = sp.CustId;
				sp2.Break1FromTime = sp.Break1FromTime;
				sp2.Break2FromTime = sp.Break2FromTime;
				sp2.Break3FromTime = sp.Break3FromTime;
				sp2.Break4FromTime = sp.Break4FromTime;
				sp2.Break1ToTime = sp.Break1ToTime;
				sp2.Break2ToTime = sp.Break2ToTime;
				sp2.Break3ToTime = sp.Break3ToTime;
				sp2.Break4ToTime = sp.Break4ToTime;
				sp2.SpellType = sp.SpellType;
				sp2.MpType = sp.MpType;
				undoArSpell.Add(sp2);
			}
		}
		/// <summary>
		/// Taken at the end of each release, after any move or copy, so redo restores the state the
		/// last release produced.
		/// </summary>
		private void createRedoBackup()
		{
			redoArSpell.Clear();
			foreach (clSpell sp in arSpell)
			{
				clSpell sp2 = new clSpell();
				sp2.TmpId = sp.TmpId;
				sp2.Id = sp.Id; //id till i databasen
				sp2.Pos = sp.Pos;
				sp2.FromTime = sp.FromTime;
				Console.WriteLine("Backup:Fromtime = " + sp2.FromTime.ToString());
				sp2.ToTime = sp.ToTime;
				sp2.Size = sp.Size;
				sp2.BgColor = sp.BgColor;
				sp2.Status = sp.Status;
				sp2.SpellName = sp.SpellName;
				sp2.ResourseName = sp.ResourseName;
				sp2.Customer = sp.Customer;
				sp2.Comment = sp.Comment;
				
				sp2.ComId = sp.ComId;
				sp2.ResId = sp.ResId;
				sp2.EmpId = sp.EmpId;
				sp2.CustId = sp.CustId;
				sp2.Break1FromTime = sp.Break1FromTime;
				sp2.Break2FromTime = sp.Break2FromTime;
				sp2.Break3FromTime = sp.Break3FromTime;
				sp2.Break4FromTime = sp.Break4FromTime;
				sp2.Break1ToTime = sp.Break1ToTime;
				sp2.Break2ToTime = sp.Break2ToTime;
				sp2.Break3ToTime = sp.Break3ToTime;
				sp2.Break4ToTime = sp.Break4ToTime;
				sp2.SpellType = sp.SpellType;
				sp2.MpType = sp.MpType;
				redoArSpell.Add(sp2);
			}
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeeklyCalendar));
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.CalenderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.publiceraPåManplanseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ändraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.egenskaperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.kommentarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.förhandsgranskaUtskriftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.skrivUtVeckochemaToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.sparaSomChemamallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.användChemamallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.contextMenuStrip1.SuspendLayout();
			this.contextMenuStrip2.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CalenderToolStripMenuItem,
            this.publiceraPåManplanseToolStripMenuItem,
            this.ändraToolStripMenuItem,
            this.egenskaperToolStripMenuItem,
            this.kommentarToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(214, 114);
			this.contextMenuStrip1.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenuStrip1_Closing);
			// 
			// CalenderToolStripMenuItem
			// 
			this.CalenderToolStripMenuItem.Name = "CalenderToolStripMenuItem";
			this.CalenderToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.CalenderToolStripMenuItem.Text = "Radera";
			this.CalenderToolStripMenuItem.Click += new System.EventHandler(this.CalenderToolStripMenuItem_Click);
			// 
			// publiceraPåManplanseToolStripMenuItem
			// 
			this.publiceraPåManplanseToolStripMenuItem.Enabled = false;
			this.publiceraPåManplanseToolStripMenuItem.Name = "publiceraPåManplanseToolStripMenuItem";
			this.publiceraPåManplanseToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.publiceraPåManplanseToolStripMenuItem.Text = "Publicera på webbplanering.example...";
			this.publiceraPåManplanseToolStripMenuItem.Click += new System.EventHandler(this.publiceraPåManplanseToolStripMenuItem_Click);
			// 
			// ändraToolStripMenuItem
			// 
			this.ändraToolStripMenuItem.Name = "ändraToolStripMenuItem";
			this.ändraToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.ändraToolStripMenuItem.Text = "Ändra";
			this.ändraToolStripMenuItem.Click += new System.EventHandler(this.ändraToolStripMenuItem_Click);
			// 
			// egenskaperToolStripMenuItem
			// 
			this.egenskaperToolStripMenuItem.Name = "egenskaperToolStripMenuItem";
			this.egenskaperToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.egenskaperToolStripMenuItem.Text = "Egenskaper";
			this.egenskaperToolStripMenuItem.Click += new System.EventHandler(this.egenskaperToolStripMenuItem_Click);
			// 
			// kommentarToolStripMenuItem
			// 
			this.kommentarToolStripMenuItem.Name = "kommentarToolStripMenuItem";
			this.kommentarToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.kommentarToolStripMenuItem.Text = "Kommentar...";
			this.kommentarToolStripMenuItem.Click += new System.EventHandler(this.kommentarToolStripMenuItem_Click);
			// 
			// toolTip2
			// 
			this.toolTip2.AutomaticDelay = 0;
			this.toolTip2.AutoPopDelay = 7000;
			this.toolTip2.InitialDelay = 0;
			this.toolTip2.ReshowDelay = 0;
			this.toolTip2.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTip2.ToolTipTitle = "Information";
			this.toolTip2.UseAnimation = false;
			this.toolTip2.UseFading = false;
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.förhandsgranskaUtskriftToolStripMenuItem,
            this.skrivUtVeckochemaToolStripMenuItem1,
            this.sparaSomChemamallToolStripMenuItem,
            this.användChemamallToolStripMenuItem});
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			this.contextMenuStrip2.Size = new System.Drawing.Size(218, 92);
			this.contextMenuStrip2.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenuStrip2_Closing);
			// 
			// förhandsgranskaUtskriftToolStripMenuItem
			// 
			this.förhandsgranskaUtskriftToolStripMenuItem.Name = "förhandsgranskaUtskriftToolStripMenuItem";
			this.förhandsgranskaUtskriftToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
			this.förhandsgranskaUtskriftToolStripMenuItem.Text = "Förhandsgranska utskrift...";
			this.förhandsgranskaUtskriftToolStripMenuItem.Click += new System.EventHandler(this.förhandsgranskaUtskriftToolStripMenuItem_Click);
			// 
			// skrivUtVeckochemaToolStripMenuItem1
			// 
			this.skrivUtVeckochemaToolStripMenuItem1.Image = ((System.Drawing.Image)(icons.PrintHS));
			this.skrivUtVeckochemaToolStripMenuItem1.Name = "skrivUtVeckochemaToolStripMenuItem1";
			this.skrivUtVeckochemaToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
			this.skrivUtVeckochemaToolStripMenuItem1.Text = "Skriv ut veckochema...";
			this.skrivUtVeckochemaToolStripMenuItem1.Click += new System.EventHandler(this.skrivUtVeckochemaToolStripMenuItem1_Click);
			// 
			// sparaSomChemamallToolStripMenuItem
			// 
			this.sparaSomChemamallToolStripMenuItem.Image = ((System.Drawing.Image)(icons.save));
			this.sparaSomChemamallToolStripMenuItem.Name = "sparaSomChemamallToolStripMenuItem";
			this.sparaSomChemamallToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
			this.sparaSomChemamallToolStripMenuItem.Text = "Spara som chemamall...";
			this.sparaSomChemamallToolStripMenuItem.Click += new System.EventHandler(this.sparaSomChemamallToolStripMenuItem_Click);
			// 
			// användChemamallToolStripMenuItem
			// 
			this.användChemamallToolStripMenuItem.Name = "användChemamallToolStripMenuItem";
			this.användChemamallToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
			this.användChemamallToolStripMenuItem.Text = "Använd chemamall...";
			this.användChemamallToolStripMenuItem.Click += new System.EventHandler(this.användChemamallToolStripMenuItem_Click);
			// 
			// printDialog1
			// 
			this.printDialog1.Document = this.printDocument1;
			this.printDialog1.UseEXDialog = true;
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Document = this.printDocument1;
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.Visible = false;
			// 
			// WeeklyCalendar
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "WeeklyCalendar";
			this.Size = new System.Drawing.Size(772, 514);
			this.Load += new System.EventHandler(this.WeeklyCalendar_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.WeeklyCalendar_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WeeklyCalendar_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WeeklyCalendar_MouseDown);
			this.Resize += new System.EventHandler(this.WeeklyCalendar_Resize);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.WeeklyCalendar_MouseUp);
			this.contextMenuStrip1.ResumeLayout(false);
			this.contextMenuStrip2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Handlers receive the booking object from arSpell itself, so changes they make to it show
		/// at the next paint.
		/// </summary>
		public delegate void SelectedSpellEvent(object sender, clSpell sp);
	}
}
