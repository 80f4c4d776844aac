namespace eRecovery
{
    [global::System.Runtime.InteropServices.ComImportAttribute()]
	[global::System.Runtime.InteropServices.GuidAttribute("DDEFE873-6997-4e68-BE26-39B633ADBE12")]
	[global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IQueryCancelAutoPlay {
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		global::eRecovery.HRESULTS AllowAutoPlay(string pszPath, global::eRecovery.CONTENT_TYPE dwContentType, string pszLabel, uint dwSerialNumber);
	}
}
