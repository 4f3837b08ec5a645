using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AnalogClockLib;
using Xunit;

public class AnalogClockTests
{
    /// <summary>
    /// Every test starts from a 200 by 150 clock without numbers or hour markers, so dark pixels
    /// near a hand's path can only come from the hands.
    /// </summary>
    static AnalogClock NewClock()
    {
        AnalogClock clock = new AnalogClock();
        clock.Size = new Size(200, 150);
        clock.NumberStyle = NumberStyle.None;
        clock.HourMarkerStyle = MarkerStyle.None;
        return clock;
    }

    // The panel inside the control does all the drawing.
    static Bitmap Draw(AnalogClock clock)
    {
        Bitmap bmp = new Bitmap(clock.Width, clock.Height);
        clock.Controls[0].DrawToBitmap(bmp, new Rectangle(0, 0, clock.Width, clock.Height));
        return bmp;
    }

    // The point at the given distance from the center, clockwise from 12 by the given degrees.
    static Point At(AnalogClock clock, double degrees, double distance)
    {
        double a = degrees * Math.PI / 180;
        // Screen y grows downward, so the cosine is subtracted: from (100, 75), 90 degrees at
        // distance 30 gives (130, 75).
        return new Point((int)Math.Round(clock.ClockCenter.X + Math.Sin(a) * distance),
                         (int)Math.Round(clock.ClockCenter.Y - Math.Cos(a) * distance));
    }

    /// <summary>
    /// True if any pixel in the 3 by 3 block around p passes, which absorbs a pixel of rounding; p
    /// must lie at least one pixel inside the bitmap.
    /// </summary>
    static bool Near(Bitmap bmp, Point p, Func<Color, bool> test)
    {
        for (int dx = -1; dx <= 1; dx++)
            for (int dy = -1; dy <= 1; dy++)
                if (test(bmp.GetPixel(p.X + dx, p.Y + dy))) return true;
        return false;
    }

    static bool Dark(Color c) { return c.R < 100 && c.G < 100 && c.B < 100; }

    [Fact]
    public void ShowsUtcPlusTheOffsetWithTheHourHandWhereItsAngleSays()
    {
        AnalogClock clock = NewClock();
        clock.MinuteHandVisible = false;
        clock.SecondHandVisible = false;
        // Five and a half hours, so the minutes of the offset count too.
        clock.UtcOffset = new TimeSpan(5, 30, 0);

        // Two seconds either way covers the time between reading DateTime and reading UtcNow.
        Assert.InRange((clock.DateTime - DateTime.UtcNow.AddHours(5.5)).TotalSeconds, -2, 2);
        // The dial is the largest square that fits, centred.
        Assert.Equal(new RectangleF(25, 0, 150, 150), clock.ClockRectangle);
        // Square side 150 gives radius 75; centre x is 25 + 75 = 100 and y is 0 + 75 = 75.
        Assert.Equal(new PointF(100, 75), clock.ClockCenter);
        Assert.Equal(75, clock.ClockRadius);

        // The hour hand turns 30 degrees an hour and 0.5 a minute, so 14:40 gives 2 * 30 + 40 *
        // 0.5 = 80 degrees.
        double degrees = clock.DateTime.Hour % 12 * 30 + clock.DateTime.Minute * 0.5;
        Bitmap bmp = Draw(clock);
        Assert.True(Near(bmp, At(clock, degrees, 30), Dark));
        // The opposite direction at the same distance must stay light, so the hand is not drawn
        // straight through the centre.
        Assert.False(Near(bmp, At(clock, degrees + 180, 30), Dark));
    }

    [Fact]
    public void TheTimerMovesTheSecondHandAndRaisesTimeChanged()
    {
        AnalogClock clock = NewClock();
        double angle = clock.SecondHandAngle;
        // The last tick fell in the minute before, and the next one need not fall on second 0.
        typeof(AnalogClock).GetField("_time", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(clock, clock.DateTime.AddMinutes(-1));
        // Moving the minute angle one minute ahead means the tick has to recompute it, as the last
        // assert checks.
        typeof(AnalogClock).GetField("_minuteHandAngle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(clock, clock.MinuteHandAngle + Math.PI / 30);
        int changes = 0;
        clock.TimeChanged += (s, e) => changes++;

        // Waits up to 2.5 seconds, pumping messages so the clock's timer can fire, and stops at
        // the first TimeChanged.
        DateTime until = DateTime.UtcNow.AddSeconds(2.5);
        while (DateTime.UtcNow < until && changes == 0)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }

        Assert.True(changes > 0);
        Assert.NotEqual(angle, clock.SecondHandAngle);
        // The angle is counted anticlockwise from 3 o'clock: at minute 15 it is 2π − π/2 + π/2 =
        // 2π.
        Assert.Equal(2 * Math.PI - Math.PI / 30 * clock.DateTime.Minute + Math.PI / 2, clock.MinuteHandAngle, 9);
    }

    [Theory]
    [InlineData("SecondHandWidth", 0.5, "The value should be in the range 1 to ")]
    [InlineData("SecondHandLength", 2.0, "The value should be in the range 0.01 to 100.")]
    [InlineData("HourHandTailLength", -0.1, "The value should be in the range of 0 to 100.")]
    public void SettersRefuseValuesOutOfRange(string property, double value, string message)
    {
        AnalogClock clock = NewClock();
        PropertyInfo info = typeof(AnalogClock).GetProperty(property);
        object before = info.GetValue(clock);

        // Reflection wraps the setter's exception in a TargetInvocationException; the setter's own
        // exception is the inner one.
        Exception ex = Assert.Throws<TargetInvocationException>(() => info.SetValue(clock, value)).InnerException;

        Assert.StartsWith(message, ex.Message);
        // A refused value must leave the property as it was.
        Assert.Equal(before, info.GetValue(clock));
    }

    [Fact]
    public void PaintEventsComeInOrderAndTheHandIsDrawnWithTheBrushTheHandlerGives()
    {
        AnalogClock clock = NewClock();
        clock.MinuteHandVisible = false;
        clock.SecondHandVisible = false;
        clock.HourHandWidth = 1;
        List<string> order = new List<string>();
        clock.BackgroundPaint += (s, e) => order.Add("Background");
        clock.MinuteMarkerPaint += (s, e) => order.Add("MinuteMarker");
        clock.HourMarkerPaint += (s, e) => order.Add("HourMarker");
        clock.NambersPaint += (s, e) => order.Add("Numbers");
        // The handler swaps the brush; the hand must be drawn with e.Brush as it stands after the
        // handler returns.
        clock.HourHandPaint += (s, e) => { order.Add("HourHand"); e.Brush = Brushes.Red; };
        clock.MinuteHandPaint += (s, e) => order.Add("MinuteHand");
        clock.SecondHandPaint += (s, e) => order.Add("SecondHand");
        clock.CenterPointPaint += (s, e) => order.Add("CenterPoint");

        Bitmap bmp = Draw(clock);

        // Each event comes once and in this order, including those of the hidden minute and second
        // hands.
        Assert.Equal(new[] { "Background", "MinuteMarker", "HourMarker", "Numbers", "HourHand", "MinuteHand", "SecondHand", "CenterPoint" }, order);
        double degrees = clock.DateTime.Hour % 12 * 30 + clock.DateTime.Minute * 0.5;
        Assert.True(Near(bmp, At(clock, degrees, 30), c => c.R > 200 && c.G < 80 && c.B < 80));
    }

    [Fact]
    public void PointedHandsAreKites()
    {
        AnalogClock clock = NewClock();
        clock.HandStyle = HandStyle.Pointed;

        // Points run tip, side, tail, side.
        PointF[] kite = clock.HourHandPath.PathPoints;
        Assert.Equal(4, kite.Length);
        Func<PointF, double> fromCenter = p => Math.Sqrt(Math.Pow(p.X - 100, 2) + Math.Pow(p.Y - 75, 2));
        // Tip at 0.65 of the radius 75 is 48.75, sides 2.5 from the centre, tail 0.15 of the hand
        // length, 7.3125.
        Assert.Equal(75 * 0.65, fromCenter(kite[0]), 2);
        Assert.Equal(2.5, fromCenter(kite[1]), 2);
        Assert.Equal(75 * 0.65 * 0.15, fromCenter(kite[2]), 2);
        Assert.Equal(2.5, fromCenter(kite[3]), 2);
    }

    [Fact]
    public void BorderStylesClipToTheCircleOrDrawTheBorder()
    {
        AnalogClock clock = NewClock();
        clock.ForeColor = Color.Blue;

        clock.BorderStyle = AnalogClockLib.BorderStyle.Rounded;
        // (28, 3) lies inside the dial's square but about 101.8 from the centre, outside the
        // circle of radius 75.
        Assert.False(clock.Region.IsVisible(28, 3));
        Assert.True(clock.Region.IsVisible(100, 75));
        Assert.NotEqual(Color.Blue.ToArgb(), Draw(clock).GetPixel(25, 75).ToArgb());

        clock.BorderStyle = AnalogClockLib.BorderStyle.SquareFixedSingle;
        Assert.True(clock.Region.IsVisible(28, 3));
        Bitmap bmp = Draw(clock);
        // The border is drawn in ForeColor along the square: its left side at x = 25, its top at y
        // = 0.
        Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(25, 75).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(100, 0).ToArgb());
    }
}
