namespace Se.Ixrano.Buc.Data
{
    /// <summary>
    /// The engine maps ScopCommon reads per engine (fuel, urea and temperature maps, static and dynamic).
    /// </summary>
    public enum EngineMapType
    {
        Static,
        Dynamic,
        UreaStatic,
        UreaDynamic,
        TempLowNox,
        TempHighNox
    }
}
