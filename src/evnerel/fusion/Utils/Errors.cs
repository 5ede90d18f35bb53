namespace evnerel.fusion.Utils
{
    /* The variable classes throw these as Utils.X; they are the evnerel.fusion errors, so callers catch either name. */
    public class IndexError : evnerel.fusion.IndexError { public IndexError(string msg) : base(msg) { } }
    /// <summary>
    /// Each subclass only passes its message to the base constructor and adds no state or
    /// behaviour.
    /// </summary>
    public class LengthError : evnerel.fusion.LengthError { public LengthError(string msg) : base(msg) { } }
    public class SliceError : evnerel.fusion.SliceError { public SliceError(string msg) : base(msg) { } }
    public class DimensionError : evnerel.fusion.DimensionError { public DimensionError(string msg) : base(msg) { } }
}
