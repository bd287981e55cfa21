namespace VnaApplication.Services.View.Interfaces
{
    /// <summary>
    /// Marks a control that can be shown as the add-on of the save dialog
    /// (<see cref="IWindowService.ShowSaveFileDialog{T}"/>, e.g. the "save all" view). No caller
    /// reads or sets a member of it, so it declares none.
    /// </summary>
    public interface IWindowExt
    {
    }
}
