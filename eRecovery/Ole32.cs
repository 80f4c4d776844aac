/*
 * Declares P/Invoke bindings to the COM libraries for bind contexts, class monikers, active-object
 * registration, the Running Object Table and COM apartment setup. Every call except CoUninitialize
 * returns an HRESULT, where a negative value means failure.
 */
using System;
using System.Runtime.InteropServices;
namespace eRecovery
{
class Ole32
{
[DllImport("Ole32.Dll")]
public static extern int CreateBindCtx(int reserved, out UCOMIBindCtx bindCtx);
[DllImport("Ole32.dll")]
public static extern int CreateClassMoniker(
[In] ref Guid rclsid,
out System.Runtime.InteropServices.UCOMIMoniker ppmk);
/// <summary>
/// Unlike its neighbours, this import resolves from oleaut32.dll.
/// </summary>
[DllImport("oleaut32.dll")]
public static extern int RegisterActiveObject(
[MarshalAs(UnmanagedType.IUnknown)] object punk,
ref Guid rclsid, uint dwFlags,out uint pdwRegister);
    [DllImport("ole32.dll",CharSet=CharSet.Ansi,EntryPoint="GetRunningObjectTable")]
        public static extern int GetRunningObjectTable(
            int reserved, 
                out System.Runtime.InteropServices.UCOMIRunningObjectTable ROT);
    [DllImport("ole32.dll")]
    public static extern int CoInitializeEx(
    IntPtr pvReserved,
    uint dwCoInit);
    [DllImport("ole32.dll")]
    public static extern void CoUninitialize();
    }
}
