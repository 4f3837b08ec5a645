namespace AnalogClockLib
{
    /// <summary>
    /// The clock's border. Rounded clips the control to the dial's circle; the FixedSingle styles
    /// draw their border in ForeColor.
    /// </summary>
    public enum BorderStyle
    {
        Square,
        Rounded,
        SquareFixedSingle,
        RoundedFixedSingle,
        SquareRoundFixedSingle
    }

    /// <summary>
    /// Regular hands are lines widened to their width; Pointed hands are kites.
    /// </summary>
    public enum HandStyle
    {
        Regular,
        Pointed
    }

    /// <summary>
    /// The integer value is the step in minutes between drawn numbers.
    /// </summary>
    public enum NumberStyle
    {
        None = 0,
        Cross = 15
    }

    /// <summary>
    /// The integer value is the step in minutes between hour markers. Mix draws markers where no
    /// number is drawn; with no numbers its own value is the step, a marker at each quarter.
    /// </summary>
    public enum MarkerStyle
    {
        None = 0,
        Ring = 5,
        Mix = 15
    }
}
