/*
 * Registers this object in the COM Running Object Table under a class moniker built from a fixed
 * GUID, so callers looking it up there reach AllowAutoPlay. AllowAutoPlay refuses with S_FALSE
 * while CancelAutoPlay is true. StartQueryCancelAutoPlay must run before StopQueryCancelAutoPlay.
 */
using System;

namespace eRecovery
{
public class QueryCancelAutoPlayWrapper : IQueryCancelAutoPlay{
private static Guid myCancelAutoPlay = new Guid("331F1768-05A9-4ddd-B86E-DAE34DDC998A");
private static int ROTFLAGS_REGISTRATIONKEEPSALIVE = 1;
public const long S_OK = 0;
public const long S_FALSE = 1;
private int dwRegisterROT;
private bool cancelAutoPlay;
//wrapper functions 
public void StartQueryCancelAutoPlay(){
Ole32.CoInitializeEx(System.IntPtr.Zero,0);
System.Runtime.InteropServices.UCOMIMoniker pMoniker;
System.Runtime.InteropServices.UCOMIRunningObjectTable ROT;
// Both HRESULTs must be non-negative; if either call fails, nothing is registered and
// dwRegisterROT stays 0.
if( 0 <= Ole32.CreateClassMoniker(ref myCancelAutoPlay,out pMoniker) &&
0 <= Ole32.GetRunningObjectTable(0,out ROT))
{
ROT.Register(ROTFLAGS_REGISTRATIONKEEPSALIVE,this,pMoniker,out dwRegisterROT);
}
}
public void StopQueryCancelAutoPlay(){
// Zero means nothing is registered, so Stop does nothing after a failed Start or a second Stop.
if(dwRegisterROT==0) return;
System.Runtime.InteropServices.UCOMIRunningObjectTable ROT;
if( 0 <= Ole32.GetRunningObjectTable(0,out ROT))
{
ROT.Revoke(this.dwRegisterROT);
this.dwRegisterROT = 0;
Ole32.CoUninitialize();
}
}
    
//interface functions 
public bool CancelAutoPlay
    {
        get
        {
            bool result;
            lock(this)
            {
                result = cancelAutoPlay;
            }
            return result;
        }
        set
        {
            lock(this)
            {
                cancelAutoPlay = value;
            }
        }
    }
public HRESULTS AllowAutoPlay (string pszPath, 
        CONTENT_TYPE dwContentType, 
        string pszLabel, 
        uint dwSerialNumber
        ) 
{
    if (CancelAutoPlay)
        return HRESULTS.S_FALSE;
    return HRESULTS.S_OK;
}
} // end class 
} //end namespace 
