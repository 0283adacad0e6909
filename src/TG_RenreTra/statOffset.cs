namespace TG_RenreTra
{
    /// <summary>
    /// Indices into GSTstov.stats, as GSTstov.initStats fills them and statSymbIDToIdx returns
    /// them.
    /// </summary>
    public enum statOffset
    {
        _Green = 0,
        _Yellow = 1,
        _Red = 2,
        _Err = 3,
        _Off = 4
    }
}
