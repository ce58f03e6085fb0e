/*
 * Shows or hides a progress overlay, with optional text when shown.
 */
namespace TeaCounseling
{
    public interface IDisplayProgressHUD
    {
        void DisplayProgressHUD(bool visible,string text = null);
    }
}
