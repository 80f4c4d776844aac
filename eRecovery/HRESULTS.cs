namespace eRecovery
{
    /// <summary>
    /// The COM result codes IQueryCancelAutoPlay.AllowAutoPlay answers with.
    /// </summary>
    public enum HRESULTS : int
    {
        S_OK = 0,
        S_FALSE = 1
    }
}
