namespace GeoModule.Dialog
{
    // The native listener of the COM C++ part; managed code only holds a pointer to it.
    public struct IGeoModuleDialogEventListener
    {
    }
}
