namespace Product2.usr
{
    /// <summary>
    /// The guided program rebuild UI logic class.
    /// </summary>
    class GuidedProgramRebuildPresenter : ProgramRebuildPresenter
    {
    }
}
