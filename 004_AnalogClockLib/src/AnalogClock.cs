/*
 * Draws an analog clock on a panel that fills the user control and keeps it moving from a
 * one-second timer. Each tick reads UTC plus the configured offset into _time, rebuilds the
 * second-hand path, rebuilds the hour- and minute-hand paths only when the minute changes, and
 * invalidates just the padded areas the hands covered before and cover now. Shape properties store
 * a value, rebuild the affected cached paths and invalidate, while markers and numbers are
 * computed at paint time instead. The paint handler draws border, markers, numbers, hands and
 * center dot in that order, raising a customization event before each part. The dial rectangle,
 * center and radius must be set before any path is built, so construction and resize call
 * SetClockRectangle first.
 */
#region <Using Statements>

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace AnalogClockLib
{

    public partial class AnalogClock
    {

        #region <Delegates>

        /// <summary>
        /// The five hand, center and number delegates share one signature; their args are built
        /// from that part's color and the panel's paint args, and the default drawing then takes
        /// its brush from them.
        /// </summary>
        public delegate void HourHandPaintEventHandler(object sender, ClockPaintEventArgs e);

        public delegate void MinuteHandPaintEventHandler(object sender, ClockPaintEventArgs e);

        public delegate void SecondHandPaintEventHandler(object sender, ClockPaintEventArgs e);

        public delegate void CenterPointPaintEventHandler(object sender, ClockPaintEventArgs e);

        public delegate void NambersPaintEventHandler(object sender, ClockPaintEventArgs e);

        #endregion

        #region <Private fields>

        /// <summary>
        /// Half the side of the square dial in pixels; only SetClockRectangle sets it.
        /// </summary>
        private double _radius;

        /// <summary>
        /// Current clock time: UTC shifted by _utcOffset, not the machine's local time. It starts
        /// as default(DateTime), so the first SetTime call sees a change.
        /// </summary>
        private System.DateTime _time;

        /// <summary>
        /// Font the control has right after InitializeComponent; the Font setter falls back to it
        /// on null and ShouldSerializeFont compares against it.
        /// </summary>
        private Font _defaultFont;

        private BorderStyle _borderStyle;

        /// <summary>
        /// One minute or second step in radians, π/30 or 6 degrees, so 60 steps make a full turn.
        /// </summary>
        private const double UNIT = Math.PI / 30;

        /// <summary>
        /// Offset added to UTC in SetTime; only its Hours, Minutes and Seconds components are
        /// added, so a Days part has no effect.
        /// </summary>
        private TimeSpan _utcOffset;

        private NumberStyle _numberStyle;

        /// <summary>
        /// Fraction of the radius at which number centers sit; 0.84 on a 75 px radius puts them 63
        /// px from the center.
        /// </summary>
        private double _numberRadiusRatio;

        /// <summary>
        /// Pixel shift applied to the center used for placing the numbers; the hands and markers do
        /// not use it.
        /// </summary>
        private Point _numberOffset;

        private Color _secondHandColor;

        private double _secondHandWidth;

        /// <summary>
        /// Second-hand length as a fraction of the radius; 0.9 on a 75 px radius gives a 67.5 px
        /// hand.
        /// </summary>
        private double _secondHandRatio;

        /// <summary>
        /// Radians as GetPoint reads them: counter-clockwise from the positive x axis, so π/2
        /// points to 12 o'clock.
        /// </summary>
        private double _secondHandAngle;

        /// <summary>
        /// Tail behind the center as a fraction of the hand's own length, not of the radius.
        /// </summary>
        private double _secondHandTailRatio;

        /// <summary>
        /// Cached outline of the second hand, reset and refilled on each rebuild and exposed
        /// read-only through SecondHandPath.
        /// </summary>
        private GraphicsPath _secondHandPath;

        private bool _secondHandVisible;

        /// <summary>
        /// Area to invalidate for the second hand: the padded rectangle of the previous position
        /// united with that of the current one.
        /// </summary>
        private Region _secondHandupdateRegion;

        /// <summary>
        /// Padded rectangle around the last built second-hand position; it is read before being
        /// replaced so the old position is still covered.
        /// </summary>
        private GraphicsPath _secondHandUpdateRegionPath;

        private Color _minuteHandColor;

        private double _minuteHandWidth;

        private GraphicsPath _minuteHandPath;

        private double _minuteHandRatio;

        private double _minuteHandTailRatio;

        private bool _minuteHandVisible;

        /// <summary>
        /// Same angle convention as _secondHandAngle, for the minute hand.
        /// </summary>
        private double _minuteHandAngle;

        /// <summary>
        /// Same role as the second-hand update region, for the minute hand.
        /// </summary>
        private Region _minuteHandupdateRegion;

        private GraphicsPath _minuteHandUpdateRegionPath;

        private bool _minuteMarkerVisible;

        /// <summary>
        /// Minute-marker length as a fraction of the radius, measured inward from the marker
        /// circle.
        /// </summary>
        private double _minuteMarkerRatio;

        private Color _minuteMarkerColor;

        /// <summary>
        /// Fraction of the radius where the outer end of each marker lies; markers extend inward
        /// from there.
        /// </summary>
        private double _markerRadiusRatio;

        private HandStyle _handStyle;

        private double _hourHandWidth;

        private Color _hourHandColor;

        private GraphicsPath _hourHandPath;

        private bool _hourHandVisible;

        private double _hourHandRatio;

        private double _hourHandTailRatio;

        /// <summary>
        /// Same angle convention as _secondHandAngle, for the hour hand.
        /// </summary>
        private double _hourHandAngle;

        /// <summary>
        /// Same role as the second-hand update region, for the hour hand.
        /// </summary>
        private Region _hourHandupdateRegion;

        private GraphicsPath _hourHandUpdateRegionPath;

        private Color _hourMarkerColor;

        /// <summary>
        /// Its integer value is used as the step, in minute positions, between hour markers.
        /// </summary>
        private MarkerStyle _hourMarkerStyle;

        /// <summary>
        /// Hour-marker length as a fraction of the radius; 0.06 on a 75 px radius gives 4.5 px.
        /// </summary>
        private double _hourMarkerRatio;

        /// <summary>
        /// Pen width for hour markers, kept as float because it goes straight into a Pen.
        /// </summary>
        private float _hourMarkerWidth;

        /// <summary>
        /// Middle of _clockRec, the origin GetPoint is given for the hands, the markers and,
        /// shifted by _numberOffset, the numbers.
        /// </summary>
        private PointF _center;

        private Color _centerPointColor;

        /// <summary>
        /// Cached filled circle at the center, rebuilt in SetHourMinutePaths.
        /// </summary>
        private GraphicsPath _centerPointPath;

        /// <summary>
        /// Center-dot diameter as a fraction of the dial width, not of the radius: 0.03 on a 150 px
        /// dial gives 4.5 px.
        /// </summary>
        private double _centerPointRatio;

        private bool _centerPointVisible;

        /// <summary>
        /// Largest square that fits the control, centred in it.
        /// </summary>
        private RectangleF _clockRec;

        #endregion

        #region <Constructor>

        /// <summary>
        /// Creates the paths and regions that the clock keeps and reuses, sets the defaults that the
        /// DefaultValue attributes state, joins the handlers, then places the dial and sets the time.
        /// </summary>
        public AnalogClock()
        {
            // Creates ClockPanel and the enabled one-second Timer1 and hooks their handlers
            // through the property setters, so it has to run before anything touches them.
            InitializeComponent();
            // Captured after InitializeComponent, so it holds the font the designer code assigned.
            _defaultFont = Font;

            // These paths and regions live as long as the control and are reset in place instead
            // of recreated; AnalogClock_Disposed releases them.
            _secondHandPath = new GraphicsPath();
            _secondHandupdateRegion = new Region();
            _secondHandUpdateRegionPath = new GraphicsPath();
            _minuteHandPath = new GraphicsPath();
            _minuteHandupdateRegion = new Region();
            _minuteHandUpdateRegionPath = new GraphicsPath();
            _hourHandPath = new GraphicsPath();
            _hourHandupdateRegion = new Region();
            _hourHandUpdateRegionPath = new GraphicsPath();
            _centerPointPath = new GraphicsPath();

            // Assigned to the fields directly, bypassing the setters, so no range checks, path
            // rebuilds or invalidations run before the dial is measured.
            _secondHandWidth = 1;
            _minuteHandWidth = 5;
            _hourHandWidth = 5;
            _secondHandRatio = 0.9;
            _minuteHandRatio = 0.8;
            _hourHandRatio = 0.65;
            _secondHandTailRatio = 0.15;
            _minuteHandTailRatio = 0.15;
            _hourHandTailRatio = 0.15;
            _numberRadiusRatio = 0.84;
            _markerRadiusRatio = 1;
            _hourMarkerRatio = 0.06;
            _hourMarkerWidth = 1;
            _minuteMarkerRatio = 0.03;
            _centerPointRatio = 0.03;
            _numberOffset = new Point(1, 1);
            _borderStyle = BorderStyle.Square;
            _handStyle = HandStyle.Regular;
            _numberStyle = NumberStyle.Cross;
            _hourMarkerStyle = MarkerStyle.Ring;
            _secondHandColor = Color.Black;
            _minuteHandColor = Color.Black;
            _hourHandColor = Color.Black;
            _centerPointColor = Color.Black;
            _hourMarkerColor = Color.Black;
            _minuteMarkerColor = Color.Black;
            _secondHandVisible = true;
            _minuteHandVisible = true;
            _hourHandVisible = true;
            _centerPointVisible = true;
            _minuteMarkerVisible = false;

            // Resize keeps dial, region and paths in step with the control size; the background
            // image handlers mirror the image onto the panel that covers the control.
            Resize += AnalogClock_Resize;
            Disposed += AnalogClock_Disposed;
            BackgroundImageChanged += AnalogClock_BackgroundImageChanged;
            BackgroundImageLayoutChanged += AnalogClock_BackgroundImageLayoutChanged;

            // Must precede SetTime, because the paths SetTime builds read _center and _radius.
            SetClockRectangle();
            // true forces the hour and minute paths to be built on this first call as well.
            SetTime(true);
        }

        #endregion

        #region <Events>

        /// <summary>
        /// Raised from SetTime after _time is updated but before any hand path is rebuilt, so
        /// handlers see the new DateTime together with the previous angles and paths.
        /// </summary>
        [Category("Behavior")]
        public event EventHandler TimeChanged;

        /// <summary>
        /// The paint events are raised from ClockPanel_Paint in drawing order, each just before its
        /// part and whether or not that part is visible, so a handler can draw beneath the part or
        /// in its place.
        /// </summary>
        [Category("Appearance")]
        public event PaintEventHandler BackgroundPaint;

        [Category("Appearance")]
        public event PaintEventHandler MinuteMarkerPaint;

        [Category("Appearance")]
        public event PaintEventHandler HourMarkerPaint;

        [Category("Appearance")]
        public event NambersPaintEventHandler NambersPaint;

        [Category("Appearance")]
        public event HourHandPaintEventHandler HourHandPaint;

        [Category("Appearance")]
        public event MinuteHandPaintEventHandler MinuteHandPaint;

        [Category("Appearance")]
        public event SecondHandPaintEventHandler SecondHandPaint;

        [Category("Appearance")]
        public event CenterPointPaintEventHandler CenterPointPaint;

        #endregion

        #region <Appearance Properties>

        #region <Integer>

        /// <summary>
        /// Widths are kept at 1 or more, 1 being the case ClockPanel_Paint strokes with a pen
        /// instead of filling; the upper bound keeps the later cast to float for a Pen in range.
        /// </summary>
        [Bindable(true), Category("Layout"), DefaultValue(1d), Description("Indicates the second-hand width.")]
        public double SecondHandWidth
        {
            [DebuggerStepThrough()]
            get
            {
                return _secondHandWidth;
            }
            set
            {
                // An unchanged value returns without rebuilding or repainting.
                if (!_secondHandWidth.Equals(value))
                {
                    if (value < 1 || value > float.MaxValue)
                    {
                        throw new Exception("The value should be in the range 1 to " + float.MaxValue.ToString() + ".");
                    }

                    _secondHandWidth = value;
                    // Painting reads the cached path, so without this rebuild the hand would keep
                    // its old width until the next tick.
                    SetSecondHandPath();
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Layout"), DefaultValue(5d), Description("Indicates the minute-hand width.")]
        public double MinuteHandWidth
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteHandWidth;
            }
            set
            {
                if (!_minuteHandWidth.Equals(value))
                {
                    if (value < 1 || value > float.MaxValue)
                    {
                        throw new Exception("The value should be in the range 1 to " + float.MaxValue.ToString() + ".");
                    }

                    _minuteHandWidth = value;
                    // Hour and minute paths are built by one method, so changing either width
                    // rebuilds both.
                    SetHourMinutePaths();
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Layout"), DefaultValue(5d), Description("Indicates the hour-hand width.")]
        public double HourHandWidth
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourHandWidth;
            }
            set
            {
                if (!_hourHandWidth.Equals(value))
                {
                    if (value < 1 || value > float.MaxValue)
                    {
                        throw new Exception("The value should be in the range 1 to " + float.MaxValue.ToString() + ".");
                    }

                    _hourHandWidth = value;
                    SetHourMinutePaths();
                    ClockPanel.Invalidate();
                }
            }
        }

        #endregion

        #region <Double>

        /// <summary>
        /// OpacityConverter lets the designer show and edit the ratio as a percentage; the stored
        /// value is a fraction of the radius.
        /// </summary>
        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.9), Description("Indicates the length of the second-hand that is directly proportional to the radius.")]
        public double SecondHandLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _secondHandRatio;
            }
            set
            {
                if (!_secondHandRatio.Equals(value))
                {
                    // Accepted range is 0.01 to 1 of the radius, so a hand never has zero length.
                    if (value < 0.01 || value > 1)
                    {
                        throw new Exception("The value should be in the range 0.01 to 100.");
                    }

                    _secondHandRatio = value;
                    SetSecondHandPath();
                    ClockPanel.Invalidate();
                }
            }
        }

        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.8), Description("Indicates the length of the minute-hand that is directly proportional to the radius.")]
        public double MinuteHandLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteHandRatio;
            }
            set
            {
                if (!_minuteHandRatio.Equals(value))
                {
                    if (value < 0.01 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0.01 to 100.");
                    }

                    _minuteHandRatio = value;
                    SetHourMinutePaths();
                    ClockPanel.Invalidate();
                }
            }
        }

        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.65), Description("Indicates the length of the hour-hand that is directly proportional to the radius.")]
        public double HourHandLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourHandRatio;
            }
            set
            {
                if (!_hourHandRatio.Equals(value))
                {
                    if (value < 0.01 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0.01 to 100.");
                    }

                    _hourHandRatio = value;
                    SetHourMinutePaths();
                    ClockPanel.Invalidate();
                }
            }
        }

        /// <summary>
        /// Tail length is a fraction of the hand length: with radius 75, HourHandLength 0.65 and
        /// this at 0.15, the tail reaches 75 × 0.65 × 0.15 ≈ 7.3 px behind the center.
        /// </summary>
        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.15), Description("Indicates the length of the hour-hand tail that is directly proportional to the hands' length (ends at the center).")]
        public double HourHandTailLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourHandTailRatio;
            }
            set
            {
                if (!_hourHandTailRatio.Equals(value))
                {
                    // Zero is accepted and gives a hand that starts at the center.
                    if (value < 0 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0 to 100.");
                    }

                    _hourHandTailRatio = value;
                    SetHourMinutePaths();
                    ClockPanel.Invalidate();
                }
            }
        }

        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.15), Description("Indicates the length of the minute-hand tail that is directly proportional to the hands' length (ends at the center).")]
        public double MinuteHandTailLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteHandTailRatio;
            }
            set
            {
                if (!_minuteHandTailRatio.Equals(value))
                {
                    if (value < 0 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0 to 100.");
                    }

                    _minuteHandTailRatio = value;
                    SetHourMinutePaths();
                    ClockPanel.Invalidate();
                }
            }
        }

        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.15), Description("Indicates the length of the second-hand tail that is directly proportional to the hands' length (ends at the center).")]
        public double SecondHandTailLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _secondHandTailRatio;
            }
            set
            {
                if (!_secondHandTailRatio.Equals(value))
                {
                    if (value < 0 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0 to 100.");
                    }

                    _secondHandTailRatio = value;
                    SetSecondHandPath();
                    ClockPanel.Invalidate();
                }
            }
        }

        /// <summary>
        /// Numbers are placed at paint time, so only a repaint is needed here.
        /// </summary>
        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.84), Description("Indicates the radius-length of the numbers' circumference that is directly proportional to the clock's radius.")]
        public double NumberRadiusLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _numberRadiusRatio;
            }
            set
            {
                if (!_numberRadiusRatio.Equals(value))
                {
                    if (value < 0 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0 to 100.");
                    }

                    _numberRadiusRatio = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        /// <summary>
        /// A value of 1 puts the markers' outer ends on the edge of the dial.
        /// </summary>
        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(1d), Description("Indicates the radius-length of the markers’ circumference that is directly proportional to the clock's radius.")]
        public double MarkerRadiusLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _markerRadiusRatio;
            }
            set
            {
                if (!_markerRadiusRatio.Equals(value))
                {
                    if (value < 0 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0 to 100.");
                    }

                    _markerRadiusRatio = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.06), Description("Indicates the length of the hour-marker that is directly proportional to the radius.")]
        public double HourMarkerLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourMarkerRatio;
            }
            set
            {
                if (!_hourMarkerRatio.Equals(value))
                {
                    if (value < 0 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0 to 100.");
                    }

                    _hourMarkerRatio = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.03), Description("Indicates the length of the minute-marker that is directly proportional to the radius.")]
        public double MinuteMarkerLength
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteMarkerRatio;
            }
            set
            {
                if (!_minuteMarkerRatio.Equals(value))
                {
                    if (value < 0 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0 to 100.");
                    }

                    _minuteMarkerRatio = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        /// <summary>
        /// Only repaints; hour markers are drawn from this width in ClockPanel_Paint.
        /// </summary>
        [Bindable(true), Category("Layout"), DefaultValue(1f), Description("Indicates the width of the hour-marker.")]
        public float HourMarkerWidth
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourMarkerWidth;
            }
            set
            {
                if (!_hourMarkerWidth.Equals(value))
                {
                    if (value < 1 || value > float.MaxValue)
                    {
                        throw new Exception("The value should be in the range 1 to " + float.MaxValue.ToString() + ".");
                    }

                    _hourMarkerWidth = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        /// <summary>
        /// Rebuilds the hand paths because the center-dot path is built in SetHourMinutePaths.
        /// </summary>
        [TypeConverter(typeof(OpacityConverter)), Bindable(true), Category("Layout"), DefaultValue(0.03), Description("Indicates the size of the center-point that is directly proportional to the circumference of the clock.")]
        public double CenterPointSize
        {
            [DebuggerStepThrough()]
            get
            {
                return _centerPointRatio;
            }
            set
            {
                if (!_centerPointRatio.Equals(value))
                {
                    if (value < 0 || value > 1)
                    {
                        throw new Exception("The value should be in the range of 0 to 100.");
                    }

                    _centerPointRatio = value;
                    SetHourMinutePaths();
                    ClockPanel.Invalidate();
                }
            }
        }

        /// <summary>
        /// Shifts only the numbers: with the default (1, 1) on a 150 px dial they are laid out
        /// around (76, 76) instead of (75, 75).
        /// </summary>
        [Bindable(true), Category("Layout"), DefaultValue(typeof(Point), "1,1"), Description("Indicates the numbers offset from the clock’s-center (counting the clock’s-center at {0, 0}).")]
        public Point NumberOffset
        {
            [DebuggerStepThrough()]
            get
            {
                return _numberOffset;
            }
            set
            {
                if (!_numberOffset.Equals(value))
                {
                    _numberOffset = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        #endregion

        #region <Enums>

        /// <summary>
        /// Hides the inherited BorderStyle with this library's enum; Rounded clipping comes from
        /// SetClockRegion, drawn outlines from ClockPanel_Paint.
        /// </summary>
        [Bindable(true), Category("Appearance"), DefaultValue(typeof(BorderStyle), "Square"), Description("The border-style of the component.")]
        public new BorderStyle BorderStyle
        {
            [DebuggerStepThrough()]
            get
            {
                return _borderStyle;
            }
            set
            {
                if (value != _borderStyle)
                {
                    _borderStyle = value;
                    SetClockRegion();
                    // Resolves to this class's Invalidate, which repaints ClockPanel.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Rebuilds the paths because Regular and Pointed produce differently shaped hand paths.
        /// </summary>
        [Bindable(true), Category("Appearance"), DefaultValue(typeof(HandStyle), "Regular"), Description("Indicates the hand-style of the clock.")]
        public HandStyle HandStyle
        {
            [DebuggerStepThrough()]
            get
            {
                return _handStyle;
            }
            set
            {
                if (_handStyle != value)
                {
                    _handStyle = value;
                    SetHourMinutePaths();
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Appearance"), DefaultValue(typeof(NumberStyle), "Cross"), Description("Indicates the number-style of the clock.")]
        public NumberStyle NumberStyle
        {
            [DebuggerStepThrough()]
            get
            {
                return _numberStyle;
            }
            set
            {
                if (_numberStyle != value)
                {
                    _numberStyle = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        /// <summary>
        /// Its integer value serves as the marker step in ClockPanel_Paint, except for None and for
        /// Mix while numbers are shown.
        /// </summary>
        [Bindable(true), Category("Appearance"), DefaultValue(typeof(MarkerStyle), "Ring"), Description("Indicates the number-style of the clock.")]
        public MarkerStyle HourMarkerStyle
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourMarkerStyle;
            }
            set
            {
                if (_hourMarkerStyle != value)
                {
                    _hourMarkerStyle = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        #endregion

        #region <Colors>

        /// <summary>
        /// Hides the base property so the color also reaches ClockPanel, which fills the control
        /// and would otherwise show its own color.
        /// </summary>
        [Bindable(true), Category("Appearance"), DefaultValue(typeof(Color), "WhiteSmoke"), Description("The background color of the component.")]
        public new Color BackColor
        {
            [DebuggerStepThrough()]
            get
            {
                return base.BackColor;
            }
            set
            {
                if (!base.BackColor.Equals(value))
                {
                    base.BackColor = value;
                    ClockPanel.BackColor = value;
                }
            }
        }

        /// <summary>
        /// Colors are read at paint time to build each part's paint args, so changing one needs
        /// only a repaint.
        /// </summary>
        [Bindable(true), Category("Appearance"), DefaultValue(typeof(Color), "Black"), Description("Indicates the second-hand color.")]
        public Color SecondHandColor
        {
            [DebuggerStepThrough()]
            get
            {
                return _secondHandColor;
            }
            set
            {
                if (!_secondHandColor.Equals(value))
                {
                    _secondHandColor = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Appearance"), DefaultValue(typeof(Color), "Black"), Description("Indicates the minute-hand color.")]
        public Color MinuteHandColor
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteHandColor;
            }
            set
            {
                if (!_minuteHandColor.Equals(value))
                {
                    _minuteHandColor = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Appearance"), DefaultValue(typeof(Color), "Black"), Description("Indicates the hour-hand color.")]
        public Color HourHandColor
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourHandColor;
            }
            set
            {
                if (!_hourHandColor.Equals(value))
                {
                    _hourHandColor = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Appearance"), DefaultValue(typeof(Color), "Black"), Description("Indicates the center point color.")]
        public Color CenterPointColor
        {
            [DebuggerStepThrough()]
            get
            {
                return _centerPointColor;
            }
            set
            {
                if (!_centerPointColor.Equals(value))
                {
                    _centerPointColor = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Appearance"), DefaultValue(typeof(Color), "Black"), Description("Indicates the hour-marker color.")]
        public Color HourMarkerColor
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourMarkerColor;
            }
            set
            {
                if (!_hourMarkerColor.Equals(value))
                {
                    _hourMarkerColor = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Appearance"), DefaultValue(typeof(Color), "Black"), Description("Indicates the minute-marker color.")]
        public Color MinuteMarkerColor
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteMarkerColor;
            }
            set
            {
                if (!_minuteMarkerColor.Equals(value))
                {
                    _minuteMarkerColor = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        #endregion

        #region <Booleans>

        /// <summary>
        /// Visibility is checked at paint time and when SetTime picks the regions to invalidate;
        /// the paths are still rebuilt while a part is hidden.
        /// </summary>
        [Category("Behavior"), Bindable(true), DefaultValue(true), Description("Indicates whether the hour-hand should be visible.")]
        public bool HourHandVisible
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourHandVisible;
            }
            set
            {
                if (!_hourHandVisible.Equals(value))
                {
                    _hourHandVisible = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Behavior"), DefaultValue(true), Description("Indicates whether the minute-hand should be visible.")]
        public bool MinuteHandVisible
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteHandVisible;
            }
            set
            {
                if (!_minuteHandVisible.Equals(value))
                {
                    _minuteHandVisible = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Behavior"), DefaultValue(true), Description("Indicates whether the second-hand should be visible.")]
        public bool SecondHandVisible
        {
            [DebuggerStepThrough()]
            get
            {
                return _secondHandVisible;
            }
            set
            {
                if (!_secondHandVisible.Equals(value))
                {
                    _secondHandVisible = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Behavior"), DefaultValue(true), Description("Indicates whether the center-point should be visible.")]
        public bool CenterPointVisible
        {
            [DebuggerStepThrough()]
            get
            {
                return _centerPointVisible;
            }
            set
            {
                if (!_centerPointVisible.Equals(value))
                {
                    _centerPointVisible = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        [Bindable(true), Category("Behavior"), DefaultValue(false), Description("Indicates whether the minute-markers should be visible.")]
        public bool MinuteMarkerVisible
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteMarkerVisible;
            }
            set
            {
                if (!_minuteMarkerVisible.Equals(value))
                {
                    _minuteMarkerVisible = value;
                    ClockPanel.Invalidate();
                }
            }
        }

        #endregion

        #region <Other>

        /// <summary>
        /// Changing the offset recomputes the time at once and forces the hour and minute paths to
        /// be rebuilt instead of waiting for the next minute.
        /// </summary>
        [Bindable(true), Category("Behavior"), Description("Indicates the clock's UTC-Offset")]
        public TimeSpan UtcOffset
        {
            [DebuggerStepThrough()]
            get
            {
                return _utcOffset;
            }
            set
            {
                if (!_utcOffset.Equals(value))
                {
                    _utcOffset = value;
                    SetTime(true);
                }
            }
        }

        /// <summary>
        /// Assigning null restores the font captured in the constructor; ResetFont relies on this.
        /// </summary>
        public override Font Font
        {
            [DebuggerStepThrough()]
            get
            {
                return base.Font;
            }
            set
            {
                if (value == null)
                {
                    base.Font = _defaultFont;
                }
                else
                {
                    base.Font = value;
                }
            }
        }

        /// <summary>
        /// Designer hook: the font is serialized only when it differs from the constructor's font.
        /// </summary>
        [DebuggerStepThrough()]
        public bool ShouldSerializeFont()
        {
            return !Font.Equals(_defaultFont);
        }

        [DebuggerStepThrough()]
        public override void ResetFont()
        {
            // Goes through the setter's null case to restore the constructor's font.
            Font = null;
        }

        #endregion

        #endregion

        #region <Browsable(False) Properties>

        /// <summary>
        /// Returns the cached object itself, which each rebuild resets and refills; reading it
        /// inside SecondHandPaint gives the shape about to be drawn.
        /// </summary>
        [Browsable(false)]
        public GraphicsPath SecondHandPath
        {
            [DebuggerStepThrough()]
            get
            {
                return _secondHandPath;
            }
        }

        [Browsable(false)]
        public GraphicsPath MinuteHandPath
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteHandPath;
            }
        }

        [Browsable(false)]
        public GraphicsPath HourHandPath
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourHandPath;
            }
        }

        [Browsable(false)]
        public GraphicsPath CenterPointPath
        {
            [DebuggerStepThrough()]
            get
            {
                return _centerPointPath;
            }
        }

        /// <summary>
        /// The offset-adjusted time of the last change SetTime detected.
        /// </summary>
        [Browsable(false)]
        public System.DateTime DateTime
        {
            [DebuggerStepThrough()]
            get
            {
                return _time;
            }
        }

        [Browsable(false)]
        public PointF ClockCenter
        {
            [DebuggerStepThrough()]
            get
            {
                return _center;
            }
        }

        [Browsable(false)]
        public RectangleF ClockRectangle
        {
            [DebuggerStepThrough()]
            get
            {
                return _clockRec;
            }
        }

        [Browsable(false)]
        public double ClockRadius
        {
            [DebuggerStepThrough()]
            get
            {
                return _radius;
            }
        }

        /// <summary>
        /// Radians, counter-clockwise from the positive x axis with π/2 at 12 o'clock; the value
        /// can be larger than 2π.
        /// </summary>
        [Browsable(false)]
        public double SecondHandAngle
        {
            [DebuggerStepThrough()]
            get
            {
                return _secondHandAngle;
            }
        }

        [Browsable(false)]
        public double MinuteHandAngle
        {
            [DebuggerStepThrough()]
            get
            {
                return _minuteHandAngle;
            }
        }

        [Browsable(false)]
        public double HourHandAngle
        {
            [DebuggerStepThrough()]
            get
            {
                return _hourHandAngle;
            }
        }

        #endregion

        #region <Events>

        /// <summary>
        /// Passes false, so hour and minute paths are rebuilt only when the minute has changed.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            SetTime();
        }


        /// <summary>
        /// Releases every path and region the constructor created.
        /// </summary>
        private void AnalogClock_Disposed(object sender, EventArgs e)
        {
            _hourHandPath.Dispose();
            _hourHandupdateRegion.Dispose();
            _hourHandUpdateRegionPath.Dispose();
            _centerPointPath.Dispose();
            _minuteHandPath.Dispose();
            _minuteHandupdateRegion.Dispose();
            _minuteHandUpdateRegionPath.Dispose();
            _secondHandupdateRegion.Dispose();
            _secondHandUpdateRegionPath.Dispose();
            _secondHandPath.Dispose();
        }

        /// <summary>
        /// Order matters: rectangle, center and radius are recomputed first because the region and
        /// both path builders read them.
        /// </summary>
        private void AnalogClock_Resize(object sender, EventArgs e)
        {
            // Keeps the panel matched to the control even though it is docked to fill.
            ClockPanel.Size = this.Size;
            SetClockRectangle();
            SetClockRegion();
            SetHourMinutePaths();
            SetSecondHandPath();
            // Full repaint, since every element's position depends on the size.
            ClockPanel.Invalidate();
        }

        /// <summary>
        /// The panel covers the control, so the control's own background image would not show; it
        /// is copied across.
        /// </summary>
        private void AnalogClock_BackgroundImageChanged(object sender, EventArgs e)
        {
            ClockPanel.BackgroundImage = BackgroundImage;
        }


        private void AnalogClock_BackgroundImageLayoutChanged(object sender, EventArgs e)
        {
            ClockPanel.BackgroundImageLayout = BackgroundImageLayout;
        }

        /// <summary>
        /// ClockPanel covers the whole control and receives its input, so each panel event here is
        /// re-raised as the control's own event for its subscribers.
        /// </summary>
        private void ClockPanel_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void ClockPanel_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }

        private void ClockPanel_MouseClick(object sender, MouseEventArgs e)
        {
            OnMouseClick(e);
        }

        private void ClockPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OnMouseDoubleClick(e);
        }

        private void ClockPanel_MouseCaptureChanged(object sender, EventArgs e)
        {
            OnMouseCaptureChanged(e);
        }

        private void ClockPanel_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void ClockPanel_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void ClockPanel_MouseHover(object sender, EventArgs e)
        {
            OnMouseHover(e);
        }

        private void ClockPanel_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void ClockPanel_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        private void ClockPanel_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        private void ClockPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheel(e);
        }

        private void ClockPanel_Move(object sender, EventArgs e)
        {
            OnMove(e);
        }

        /// <summary>
        /// Paints in layers so later parts cover earlier ones: background event, border, minute
        /// markers, hour markers, numbers, hour, minute and second hands, then the center dot. Each
        /// part's event fires just before that part is drawn.
        /// </summary>
        private void ClockPanel_Paint(object sender, PaintEventArgs e)
        {
            double angle = 0;

            OnBackgroundPaint(e);

            // Inset alignment draws the border inside the bounds of _clockRec instead of centred
            // on its edge.
            Pen pen = new Pen(ForeColor);
            pen.Alignment = PenAlignment.Inset;
            if (_borderStyle == BorderStyle.RoundedFixedSingle)
            {
                e.Graphics.DrawEllipse(pen, _clockRec);
            }

            if (_borderStyle == BorderStyle.SquareFixedSingle)
            {
                e.Graphics.DrawRectangle(pen,
                    _clockRec.X,
                    _clockRec.Y,
                    _clockRec.Width,
                    _clockRec.Height);
            }

            // This style draws both the square and the circle inscribed in it.
            if (_borderStyle == BorderStyle.SquareRoundFixedSingle)
            {
                e.Graphics.DrawRectangle(pen,
                    _clockRec.X,
                    _clockRec.Y,
                    _clockRec.Width,
                    _clockRec.Height);

                e.Graphics.DrawEllipse(pen, _clockRec);
            }

            pen.Dispose();

            OnMinuteMarkerPaint(e);
            if (_minuteMarkerVisible)
            {
                // The minute markers are drawn with the second hand's width.
                Pen penm = new Pen(_minuteMarkerColor, (float)_secondHandWidth);
                int index = 1;
                do
                {
                    // The index steps clockwise from 12: index 15 gives 2π − π/2 + π/2 = 2π, the 3
                    // o'clock direction, and index 60 gives π/2, 12 o'clock.
                    angle = 2 * Math.PI - UNIT * index + Math.PI / 2;
                    // Each marker runs inward from the marker circle by MinuteMarkerLength of the
                    // radius: with radius 75, ratio 1 and 0.03, from 75 px to 72.75 px.
                    PointF st = GetPoint(_center, angle, _radius * _markerRadiusRatio);
                    PointF en = GetPoint(_center, angle, _radius * _markerRadiusRatio - (_radius * _minuteMarkerRatio));
                    e.Graphics.DrawLine(penm, st, en);

                    index += 1;
                }
                while (index <= 60);
                penm.Dispose();
            }

            OnHourMarkerPaint(e);
            if (_hourMarkerStyle != MarkerStyle.None)
            {
                Pen hourMarkerPen = new Pen(_hourMarkerColor, _hourMarkerWidth);

                // Mix draws hour markers only at five-minute positions where no number goes; a
                // number step of 15 leaves markers at 5, 10, 20, 25, 35, 40, 50 and 55.
                if (_hourMarkerStyle == MarkerStyle.Mix && _numberStyle != NumberStyle.None)
                {
                    for (int index = 5; index <= 60; index += 5)
                    {
                        if (index % (int)_numberStyle != 0)
                        {
                            angle = 2 * Math.PI - UNIT * index + Math.PI / 2;
                            PointF st = GetPoint(_center, angle, _radius * _markerRadiusRatio);
                            PointF en = GetPoint(_center, angle, _radius * _markerRadiusRatio - (_radius * _hourMarkerRatio));
                            e.Graphics.DrawLine(hourMarkerPen, st, en);
                        }
                    }
                }
                else
                {
                    // Otherwise the style's integer is the step in minute positions; a step of 5
                    // draws 12 markers, one at each hour.
                    for (int index = (int)_hourMarkerStyle; index <= 60; index += (int)_hourMarkerStyle)
                    {
                        angle = 2 * Math.PI - UNIT * index + Math.PI / 2;
                        PointF st = GetPoint(_center, angle, _radius * _markerRadiusRatio);
                        PointF en = GetPoint(_center, angle, _radius * _markerRadiusRatio - (_radius * _hourMarkerRatio));
                        e.Graphics.DrawLine(hourMarkerPen, st, en);
                    }
                }
                hourMarkerPen.Dispose();
            }

            // Numbers are painted through the brush held by these args, built from ForeColor.
            ClockPaintEventArgs numbersPaintEventArgs = new ClockPaintEventArgs(ForeColor, e);
            OnNambersPaint(numbersPaintEventArgs);
            if (_numberStyle != NumberStyle.None)
            {
                // The number style's integer is the step and number = round(index / 5), so a step
                // of 15 draws 3, 6, 9 and 12 at their own clock positions.
                for (int index = (int)_numberStyle; index <= 60; index += (int)_numberStyle)
                {
                    int number = (int)Math.Round(index / 5d);
                    // Measured so the text is centred on the computed point instead of starting at
                    // it.
                    SizeF size = e.Graphics.MeasureString(number.ToString(), Font,
                                                new PointF(0, 0), StringFormat.GenericDefault);
                    angle = 2 * Math.PI - UNIT * index + Math.PI / 2;
                    // The offset moves the ring's center, so every number shifts by the same
                    // pixels.
                    PointF pt = GetPoint(new PointF(_center.X + _numberOffset.X,
                                 _center.Y + _numberOffset.Y), angle, _radius * _numberRadiusRatio);
                    e.Graphics.DrawString(number.ToString(), Font, numbersPaintEventArgs.Brush, pt.X - (size.Width) / 2, pt.Y - (size.Height) / 2);
                }
            }
            numbersPaintEventArgs.Dispose();

            // Each hand's args are built from that hand's color; the brush is read back from them
            // after the handlers return and used for both the stroked and the filled case.
            ClockPaintEventArgs hourHandPaintEventArgs = new ClockPaintEventArgs(_hourHandColor, e);
            OnHourHandPaint(hourHandPaintEventArgs);
            if (_hourHandVisible)
            {
                // At width exactly 1 a Regular hand path is a bare line with no area to fill, so
                // it is stroked with a one-pixel pen; other widths are filled.
                if (_hourHandWidth.Equals(1d))
                {
                    Pen hourPen = new Pen(hourHandPaintEventArgs.Brush);
                    e.Graphics.DrawPath(hourPen, _hourHandPath);
                    hourPen.Dispose();
                }
                else
                {
                    e.Graphics.FillPath(hourHandPaintEventArgs.Brush, _hourHandPath);
                }
            }
            hourHandPaintEventArgs.Dispose();

            ClockPaintEventArgs minuteHandPaintEventArgs = new ClockPaintEventArgs(_minuteHandColor, e);
            OnMinuteHandPaint(minuteHandPaintEventArgs);
            if (_minuteHandVisible)
            {
                if (_minuteHandWidth.Equals(1d))
                {
                    Pen minutePen = new Pen(minuteHandPaintEventArgs.Brush);
                    e.Graphics.DrawPath(minutePen, _minuteHandPath);
                    minutePen.Dispose();
                }
                else
                {
                    e.Graphics.FillPath(minuteHandPaintEventArgs.Brush, _minuteHandPath);
                }
            }
            minuteHandPaintEventArgs.Dispose();

            // Drawn after the hour and minute hands so the second hand lies on top of them.
            ClockPaintEventArgs secondHandPaintEventArgs = new ClockPaintEventArgs(_secondHandColor, e);
            OnSecondHandPaint(secondHandPaintEventArgs);
            if (_secondHandVisible)
            {
                if (_secondHandWidth.Equals(1d))
                {
                    Pen secondPen = new Pen(secondHandPaintEventArgs.Brush);
                    e.Graphics.DrawPath(secondPen, _secondHandPath);
                    secondPen.Dispose();
                }
                else
                {
                    e.Graphics.FillPath(secondHandPaintEventArgs.Brush, _secondHandPath);
                }
            }
            secondHandPaintEventArgs.Dispose();

            ClockPaintEventArgs centerPointPaintEventArgs = new ClockPaintEventArgs(_centerPointColor, e);
            OnCenterPointPaint(centerPointPaintEventArgs);
            // Drawn last so the dot covers the point where the hands meet.
            if (_centerPointVisible)
            {
                e.Graphics.FillPath(centerPointPaintEventArgs.Brush, _centerPointPath);
            }
            centerPointPaintEventArgs.Dispose();

        }

        #endregion

        #region <Methods>

        /// <summary>
        /// The dial is the largest square that fits the control, centred in it: a 150 x 150
        /// control gives a 150-wide rectangle, the center (75, 75) and the radius 75.
        /// </summary>
        private void SetClockRectangle()
        {
            float side = Math.Min(Width, Height);
            // A non-square control still gets a square dial: 200 × 100 gives side 100, origin (50,
            // 0), center (100, 50) and radius 50.
            _clockRec = new RectangleF((Width - side) / 2, (Height - side) / 2, side, side);
            _center = new PointF(_clockRec.X + side / 2, _clockRec.Y + side / 2);
            _radius = side / 2d;
        }

        /// <summary>
        /// Returns the point at distance radius from startPoint in direction angle, in radians
        /// counter-clockwise from +x. Y is subtracted because screen y grows downward: from (75,
        /// 75) with angle π/2 and radius 10 it returns (75, 65).
        /// </summary>
        public PointF GetPoint(PointF startPoint, double angle, double radius)
        {
            float y = (float)(startPoint.Y - Math.Sin(angle) * radius);
            float x = (float)(startPoint.X + Math.Cos(angle) * radius);
            return new PointF(x, y);
        }

        private void SetHourMinutePaths()
        {
            PointF startPoint, endPoint;
            PointF[] points = new PointF[4];

            // The hour hand turns π/6 (30°) per hour plus UNIT/12 (0.5°) per minute: at 3:30 the
            // angle is 2π − π/2 − π/12 + π/2 = 2π − π/12, halfway from 3 to 4. Hours 12 to 23 land
            // on the same directions because sine and cosine are periodic.
            _hourHandAngle = 2 * Math.PI - Math.PI / 6 * _time.Hour - UNIT * _time.Minute / 12 + Math.PI / 2;
            // The minute hand moves once per minute; seconds do not affect it.
            _minuteHandAngle = 2 * Math.PI - UNIT * _time.Minute + Math.PI / 2;

            if (_handStyle == HandStyle.Regular)
            {
                // Regular style: a single line from the tip through the center to the tail point
                // opposite it.
                endPoint = GetPoint(_center, _minuteHandAngle, _radius * _minuteHandRatio);
                // The tail direction is angle − π: with radius 75, ratio 0.8 and tail 0.15, the
                // tip lies 60 px out and the tail 9 px behind the center.
                startPoint = GetPoint(_center, _minuteHandAngle - Math.PI, _radius * _minuteHandRatio * _minuteHandTailRatio);
                _minuteHandPath.Reset();
                _minuteHandPath.AddLine(endPoint, startPoint);
                _minuteHandPath.CloseAllFigures();
                _minuteHandPath.FillMode = FillMode.Winding;
                if (_minuteHandWidth > 1)
                {
                    // Widen turns the line into an outline the pen's width across, which FillPath
                    // can then fill; the pen only shapes the path, so its color is never seen.
                    Pen minutePen = new Pen(Color.Transparent, (float)_minuteHandWidth);
                    _minuteHandPath.Widen(minutePen);
                    minutePen.Dispose();
                }

                endPoint = GetPoint(_center, _hourHandAngle, _radius * _hourHandRatio);
                startPoint = GetPoint(_center, _hourHandAngle - Math.PI, _radius * _hourHandRatio * _hourHandTailRatio);
                _hourHandPath.Reset();
                _hourHandPath.AddLine(endPoint, startPoint);
                _hourHandPath.CloseAllFigures();
                _hourHandPath.FillMode = FillMode.Winding;
                if (_hourHandWidth > 1)
                {
                    Pen hourPen = new Pen(Color.Transparent, (float)_hourHandWidth);
                    _hourHandPath.Widen(hourPen);
                    hourPen.Dispose();
                }

            }
            else if (_handStyle == HandStyle.Pointed)
            {
                // Pointed style: four points, tip, one side at half the width, tail, other side,
                // so the hand is widest at the center.
                points[0] = GetPoint(_center, _minuteHandAngle, _radius * _minuteHandRatio);
                points[1] = GetPoint(_center, _minuteHandAngle - Math.PI / 2, _minuteHandWidth / 2);
                points[2] = GetPoint(_center, _minuteHandAngle - Math.PI, _radius * _minuteHandRatio * _minuteHandTailRatio);
                points[3] = GetPoint(_center, _minuteHandAngle + Math.PI / 2, _minuteHandWidth / 2);
                _minuteHandPath.Reset();
                _minuteHandPath.AddLines(points);
                _minuteHandPath.CloseAllFigures();
                _minuteHandPath.FillMode = FillMode.Winding;

                points[0] = GetPoint(_center, _hourHandAngle, _radius * _hourHandRatio);
                points[1] = GetPoint(_center, _hourHandAngle - Math.PI / 2, _hourHandWidth / 2);
                points[2] = GetPoint(_center, _hourHandAngle - Math.PI, _radius * _hourHandRatio * _hourHandTailRatio);
                points[3] = GetPoint(_center, _hourHandAngle + Math.PI / 2, _hourHandWidth / 2);
                _hourHandPath.Reset();
                _hourHandPath.AddLines(points);
                _hourHandPath.CloseAllFigures();
                _hourHandPath.FillMode = FillMode.Winding;
            }

            // Diameter from the dial width: 150 × 0.03 = 4.5 px, centred on _center.
            double d = _clockRec.Width * _centerPointRatio;
            _centerPointPath.Reset();
            _centerPointPath.AddEllipse(new RectangleF((float)(_center.X - d / 2), (float)(_center.Y - d / 2), (float)d, (float)d));
            _centerPointPath.CloseAllFigures();
            _centerPointPath.FillMode = FillMode.Winding;


            // The region starts as the previous padded rectangle, still in the path at this point,
            // so the invalidation also erases the hand where it was; on the first call that path
            // is empty.
            _minuteHandupdateRegion.MakeEmpty();
            _minuteHandupdateRegion.Union(_minuteHandUpdateRegionPath);
            // The padded rectangle pushes tip and tail 2 px further out and sets each side half
            // the width plus 2 px from the hand's axis, enclosing both hand styles with a 2 px
            // margin.
            endPoint = GetPoint(_center, _minuteHandAngle, (_radius * _minuteHandRatio) + 2);
            startPoint = GetPoint(_center, _minuteHandAngle - Math.PI, (_radius * _minuteHandRatio * _minuteHandTailRatio) + 2);
            points[0] = GetPoint(endPoint, _minuteHandAngle - Math.PI / 2, (_minuteHandWidth / 2) + 2);
            points[1] = GetPoint(startPoint, _minuteHandAngle - Math.PI / 2, (_minuteHandWidth / 2) + 2);
            points[2] = GetPoint(startPoint, _minuteHandAngle + Math.PI / 2, (_minuteHandWidth / 2) + 2);
            points[3] = GetPoint(endPoint, _minuteHandAngle + Math.PI / 2, (_minuteHandWidth / 2) + 2);
            _minuteHandUpdateRegionPath.Reset();
            _minuteHandUpdateRegionPath.AddLines(points);
            _minuteHandUpdateRegionPath.CloseAllFigures();
            // Now holds the old and the new position together.
            _minuteHandupdateRegion.Union(_minuteHandUpdateRegionPath);

            _hourHandupdateRegion.MakeEmpty();
            _hourHandupdateRegion.Union(_hourHandUpdateRegionPath);
            endPoint = GetPoint(_center, _hourHandAngle, (_radius * _hourHandRatio) + 2);
            startPoint = GetPoint(_center, _hourHandAngle - Math.PI, (_radius * _hourHandRatio * _hourHandTailRatio) + 2);
            points[0] = GetPoint(endPoint, _hourHandAngle - Math.PI / 2, (_hourHandWidth / 2) + 2);
            points[1] = GetPoint(startPoint, _hourHandAngle - Math.PI / 2, (_hourHandWidth / 2) + 2);
            points[2] = GetPoint(startPoint, _hourHandAngle + Math.PI / 2, (_hourHandWidth / 2) + 2);
            points[3] = GetPoint(endPoint, _hourHandAngle + Math.PI / 2, (_hourHandWidth / 2) + 2);
            _hourHandUpdateRegionPath.Reset();
            _hourHandUpdateRegionPath.AddLines(points);
            _hourHandUpdateRegionPath.CloseAllFigures();
            _hourHandupdateRegion.Union(_hourHandUpdateRegionPath);
        }


        private void SetSecondHandPath()
        {
            PointF startPoint, endPoint;
            PointF[] points = new PointF[4];
            // Same angle scheme as the minute hand, stepped by whole seconds.
            _secondHandAngle = 2 * Math.PI - UNIT * _time.Second + Math.PI / 2;

            endPoint = GetPoint(_center, _secondHandAngle, _radius * _secondHandRatio);
            startPoint = GetPoint(_center, _secondHandAngle - Math.PI, _radius * _secondHandRatio * _secondHandTailRatio);
            _secondHandPath.Reset();
            _secondHandPath.AddLine(endPoint, startPoint);
            _secondHandPath.CloseAllFigures();
            _secondHandPath.FillMode = FillMode.Winding;
            if (_secondHandWidth > 1)
            {
                Pen secondPen = new Pen(Color.Transparent, (float)_secondHandWidth);
                _secondHandPath.Widen(secondPen);
                secondPen.Dispose();
            }

            // As in SetHourMinutePaths, the previous rectangle is united in before the path is
            // replaced.
            _secondHandupdateRegion.MakeEmpty();
            _secondHandupdateRegion.Union(_secondHandUpdateRegionPath);
            endPoint = GetPoint(_center, _secondHandAngle, (_radius * _secondHandRatio) + 2);
            startPoint = GetPoint(_center, _secondHandAngle - Math.PI, (_radius * _secondHandRatio * _secondHandTailRatio) + 2);
            points[0] = GetPoint(endPoint, _secondHandAngle - Math.PI / 2, (_secondHandWidth / 2) + 2);
            points[1] = GetPoint(startPoint, _secondHandAngle - Math.PI / 2, (_secondHandWidth / 2) + 2);
            points[2] = GetPoint(startPoint, _secondHandAngle + Math.PI / 2, (_secondHandWidth / 2) + 2);
            points[3] = GetPoint(endPoint, _secondHandAngle + Math.PI / 2, (_secondHandWidth / 2) + 2);
            _secondHandUpdateRegionPath.Reset();
            _secondHandUpdateRegionPath.AddLines(points);
            _secondHandUpdateRegionPath.CloseAllFigures();
            _secondHandupdateRegion.Union(_secondHandUpdateRegionPath);
        }


        /// <summary>
        /// Called on every timer tick and when the offset changes. The second hand is rebuilt every
        /// time. The hour and minute hands are rebuilt only when the minute changes or when
        /// updateHourMinutePaths is true, because their angles depend on hour and minute only.
        /// </summary>
        private void SetTime(bool updateHourMinutePaths = false)
        {
            // Read as UTC, so the machine's time zone does not shift the clock; the offset alone
            // sets the shown time.
            System.DateTime newTime = System.DateTime.UtcNow;
            newTime = newTime.AddHours(_utcOffset.Hours);
            newTime = newTime.AddMinutes(_utcOffset.Minutes);
            newTime = newTime.AddSeconds(_utcOffset.Seconds);

            // Returns without repainting when the computed time equals the stored one.
            if (!newTime.Equals(_time))
            {
                // A tick need not fall on second 0, so the minute is compared with the last tick's.
                bool minuteChanged = newTime.Minute != _time.Minute;
                _time = newTime;
                OnTimeChanged();
                SetSecondHandPath();

                if (minuteChanged || updateHourMinutePaths)
                {
                    // Temporary region gathering each visible hand's update area, so one
                    // invalidation repaints the old and new positions of all of them.
                    Region paintRegion = new Region();
                    SetHourMinutePaths();

                    if (_secondHandVisible)
                    {
                        paintRegion.Union(_secondHandupdateRegion);
                    }

                    if (_minuteHandVisible)
                    {
                        paintRegion.Union(_minuteHandupdateRegion);
                    }

                    if (_hourHandVisible)
                    {
                        paintRegion.Union(_hourHandupdateRegion);
                    }

                    // The center dot's pixels are left out of the invalidated area, so the dot
                    // painted earlier stays as it is.
                    if (_centerPointVisible)
                    {
                        paintRegion.Exclude(_centerPointPath);
                    }

                    ClockPanel.Invalidate(paintRegion);
                    paintRegion.Dispose();
                }
                else
                {
                    // Within a minute only the second hand moves, so only its old and new area is
                    // repainted.
                    if (_secondHandVisible)
                    {
                        if (_centerPointVisible)
                        {
                            // Alters the stored region itself; SetSecondHandPath empties and
                            // refills it on the next rebuild, so the exclusion does not
                            // accumulate.
                            _secondHandupdateRegion.Exclude(_centerPointPath);
                        }
                        ClockPanel.Invalidate(_secondHandupdateRegion);
                    }
                }
            }
        }


        /// <summary>
        /// Sets the control's Region so nothing outside the dial shows: an ellipse for Rounded,
        /// otherwise the dial square rounded to whole pixels and one pixel wider and taller.
        /// </summary>
        private void SetClockRegion()
        {
            if (_borderStyle == BorderStyle.Rounded)
            {
                GraphicsPath gp = new GraphicsPath();
                gp.AddEllipse(_clockRec);
                gp.CloseAllFigures();
                // Replaces the control's Region; the temporary path is disposed after the Region
                // is built from it.
                Region = new Region(gp);
                gp.Dispose();
            }
            else
            {
                GraphicsPath gp = new GraphicsPath();
                gp.AddRectangle(new Rectangle((int)Math.Round(_clockRec.X),
                    (int)Math.Round(_clockRec.Y), (int)Math.Round(_clockRec.Width + 1), (int)Math.Round(_clockRec.Height + 1)));
                gp.CloseAllFigures();
                Region = new Region(gp);
                gp.Dispose();
            }
        }

        /// <summary>
        /// These overloads hide the control's own so each repaint request reaches ClockPanel, where
        /// the drawing happens.
        /// </summary>
        public new void Invalidate()
        {
            ClockPanel.Invalidate();
        }

        public new void Invalidate(Region region)
        {
            ClockPanel.Invalidate(region);
        }

        public new void Invalidate(Region region, bool invalidateChildren)
        {
            ClockPanel.Invalidate(region, invalidateChildren);
        }

        public new void Invalidate(bool invalidateChildren)
        {
            ClockPanel.Invalidate(invalidateChildren);
        }

        public new void Invalidate(Rectangle rc, bool invalidateChildren)
        {
            ClockPanel.Invalidate(rc, invalidateChildren);
        }

        public new void Invalidate(Rectangle rc)
        {
            ClockPanel.Invalidate(rc);
        }

        /// <summary>
        /// The handler is copied to a local before the null check so a subscriber removed between
        /// check and call cannot cause a null call; the other On methods below follow the same
        /// pattern.
        /// </summary>
        protected virtual void OnBackgroundPaint(PaintEventArgs e)
        {
            PaintEventHandler handler = BackgroundPaint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnMinuteMarkerPaint(PaintEventArgs e)
        {
            PaintEventHandler handler = MinuteMarkerPaint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnHourMarkerPaint(PaintEventArgs e)
        {
            PaintEventHandler handler = HourMarkerPaint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnNambersPaint(ClockPaintEventArgs e)
        {
            NambersPaintEventHandler handler = NambersPaint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnHourHandPaint(ClockPaintEventArgs e)
        {
            HourHandPaintEventHandler handler = HourHandPaint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnMinuteHandPaint(ClockPaintEventArgs e)
        {
            MinuteHandPaintEventHandler handler = MinuteHandPaint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnSecondHandPaint(ClockPaintEventArgs e)
        {
            SecondHandPaintEventHandler handler = SecondHandPaint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnCenterPointPaint(ClockPaintEventArgs e)
        {
            CenterPointPaintEventHandler handler = CenterPointPaint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Sends a new, empty EventArgs; subscribers read DateTime for the new time.
        /// </summary>
        protected virtual void OnTimeChanged()
        {
            EventHandler handler = TimeChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #endregion

    }

}
