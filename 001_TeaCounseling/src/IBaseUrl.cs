/*
 * Supplies the login URL and the per-language check-sheet URLs.
 */
namespace TeaCounseling
{
    public interface IBaseUrl
    {
        string GetLoginURL();
		string GetCheckSheetURL();
		string GetCheckSheetURL_EN();
		string GetCheckSheetURL_CH();
    }
}
