/*
 * Declares a callback taking an int type, and an internal bridge that reports a user name with a
 * long score.
 */
namespace TELVORIX {
    public delegate void ShowRankCallback(int type);
    internal interface ITelvorixRankBridge {
        void ReportData(string userName, long score);
        void GoToRankPage();
        void ReportEntryApp();
        int GetRank();
    }
}
