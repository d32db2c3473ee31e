namespace QuanoLin.Mobile.WidgetsLib
{
    /// <summary>
    /// What the temperature knob lets the user do. A touch turns the knob (moves the desired temperature) only in
    /// <see cref="On"/> and <see cref="MODE_READ_WRITE"/>; in the other modes the knob only shows the temperatures,
    /// which its buttons or the page set.
    /// </summary>
    public enum eSeekArcMode
    {
        /// <summary>The water heater is on: the knob can be turned.</summary>
        On,

        /// <summary>The water heater is off: the knob cannot be turned.</summary>
        Off,

        /// <summary>The desired temperature is changed by the buttons of the knob only.</summary>
        OnlyButtons,

        /// <summary>The knob cannot be turned.</summary>
        NotTuchable,

        /// <summary>The knob shows the temperatures only.</summary>
        MODE_READ_ONLY,

        /// <summary>The knob can be turned.</summary>
        MODE_READ_WRITE,
    }
}
