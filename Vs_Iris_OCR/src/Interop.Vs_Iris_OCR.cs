/*
 * Exposes a COM OCR component to .NET. Iirisocr declares its dual interface, and vs_irisClass is
 * the creatable coclass whose extern methods the runtime forwards to the COM object. The two event
 * classes link .NET handlers to the component's outgoing _IirisocrEvents interface. Strings cross
 * the boundary as BSTRs and the untyped data parameters as VARIANTs. The event provider takes the
 * component's IConnectionPointContainer, looks up the connection point for the event interface,
 * and prepares a list to hold sink helpers, each of which has a cookie field.
 */
using System;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

#pragma warning disable 1591

namespace Vs_Iris_OCR {
	#region COM event helper classes
	// event sink helper proxy class ( for _IirisocrEvents ) implementing _IirisocrEvents C# event interface
	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class _IirisocrEvents_SinkHelper : _IirisocrEvents
	{
		/// <summary>
		/// In COM, a connection cookie is the value IConnectionPoint.Advise hands back and Unadvise
		/// takes to end that one subscription; 0 here means no cookie has been recorded yet.
		/// </summary>
		public int m_dwCookie;		// our event sink cookie
		
		/// <summary>
		/// Internal, so only code in this assembly can create sink helpers.
		/// </summary>
		internal _IirisocrEvents_SinkHelper()
		{
			m_dwCookie = 0;
		}
	}

	// event provider class ( for _IirisocrEvents ) implementing _IirisocrEvents_Event C# event interface
	sealed partial class _IirisocrEvents_EventProvider : _IirisocrEvents_Event, IDisposable
	{
		// IConnectionPointContainer reference
		IConnectionPointContainer m_ConnectionPointContainer;
		// array list of event sink helpers
		ArrayList m_aEventSinkHelpers;
		// reference to IConnectionPoint
		IConnectionPoint m_ConnectionPoint;
		
		// looks up the connection point for the event interface and prepares the sink helper list
		private void Init()
		{
			// The 16 bytes form the IID of the event interface the component fires; Guid(byte[])
			// needs exactly 16 bytes, and any change makes the lookup below fail.
			Guid tmpEventsGuid = new Guid(new byte[] { 
				71, 46, 120, 185, 162, 225, 132, 65, 161, 184, 190, 43, 161, 146, 167, 99 });

			// FindConnectionPoint takes the IID by ref as its COM signature requires; an IID the
			// component does not source gives a failing HRESULT, which surfaces as a COMException.
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpEventsGuid, out m_ConnectionPoint);
			// Starts an empty list to track the sink helpers attached through this connection
			// point.
			m_aEventSinkHelpers = new ArrayList();
		}
		
		/// <summary>
		/// The constructor only stores the container and does not call Init, so m_ConnectionPoint
		/// and m_aEventSinkHelpers stay null until Init runs.
		/// </summary>
		public _IirisocrEvents_EventProvider(object objInit)
		{
			// The cast throws InvalidCastException if objInit does not implement
			// IConnectionPointContainer.
			m_ConnectionPointContainer = (IConnectionPointContainer)objInit;
		}

		/// <summary>
		/// Runs the finalizer's cleanup now, then removes the object from finalization so that
		/// cleanup is not repeated when the GC collects it.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
	#endregion
	#region Interface Iirisocr
	// Interface Iirisocr wrapper class
	// ( IID: 6EEB6E45-E1D0-46D2-B2CC-AD20071659A8 )
	[ComImport, Guid("6EEB6E45-E1D0-46D2-B2CC-AD20071659A8"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
	public interface Iirisocr
	{
		/// <summary>
		/// For a ComImport dual interface, declaration order fixes the vtable slots and DispId
		/// gives the late-bound id, so reordering members or changing ids breaks calls. Without
		/// PreserveSig, a failing HRESULT becomes an exception and the declared return type is the
		/// method's [retval].
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(900)]
		int GetErrorListNumErrors();
		/// <summary>
		/// DispIds 901 to 906 each take the same Index argument, so one error-list entry is read by
		/// calling them with one value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(901)]
		int GetErrorListErrorNumber([In] int Index);
		/// <summary>
		/// The marshaler turns the returned BSTR into a managed string and frees the native copy.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(902)][return: MarshalAs(UnmanagedType.BStr)] 
		string GetErrorListShortDescription([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(903)][return: MarshalAs(UnmanagedType.BStr)] 
		string GetErrorListLongDescription([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(904)][return: MarshalAs(UnmanagedType.BStr)] 
		string GetErrorListExtraInfo([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(905)][return: MarshalAs(UnmanagedType.BStr)] 
		string GetErrorListSourceFileName([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(906)]
		int GetErrorListSourceFileLineNumber([In] int Index);
		/// <summary>
		/// DispIds 907 to 912 mirror the indexed error-list getters but take no index.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(907)]
		int GetLastErrorNumber();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(908)][return: MarshalAs(UnmanagedType.BStr)] 
		string GetLastErrorShortDescription();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(909)][return: MarshalAs(UnmanagedType.BStr)] 
		string GetLastErrorLongDescription();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(910)][return: MarshalAs(UnmanagedType.BStr)] 
		string GetLastErrorExtraInfo();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(911)][return: MarshalAs(UnmanagedType.BStr)] 
		string GetLastErrorSourceFileName();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(912)]
		int GetLastErrorSourceFileLineNumber();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
		bool CloseImage();
		/// <summary>
		/// ConversionFormat is passed through as a plain int; no managed enum limits its values.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(39)]
		bool ConvertListFile([In, MarshalAs(UnmanagedType.BStr)] string ListFileFilename, [In, MarshalAs(UnmanagedType.BStr)] string OutputFilename, 
			[In] int ConversionFormat);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
		bool ConvertListFileToPDF([In, MarshalAs(UnmanagedType.BStr)] string ListFileFilename, [In, MarshalAs(UnmanagedType.BStr)] string OutputFilename);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(41)]
		bool PerformZoneOCR([In] float LeftX, [In] float TopY, [In] float Width, [In] float Height);
		/// <summary>
		/// UnmanagedType.Struct marshals the result as a VARIANT, so the object's runtime type
		/// depends on what the component stores in it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(42)][return: MarshalAs(UnmanagedType.Struct)] 
		object GetJSResult([In] int Type, [In] int Index);
		/// <summary>
		/// The page range and format go to the component unchecked; both ends are plain ints.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
		bool ConvertPages([In, MarshalAs(UnmanagedType.BStr)] string InputFilename, [In] int StartPageNumber, [In] int EndPageNumber, 
			[In, MarshalAs(UnmanagedType.BStr)] string OutputFilename, [In] int ConversionFormat);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(38)]
		bool ConvertPagesToPDF([In, MarshalAs(UnmanagedType.BStr)] string InputFilename, [In] int StartPageNumber, [In] int EndPageNumber, 
			[In, MarshalAs(UnmanagedType.BStr)] string OutputFilename);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
		bool DeinitializeComponent();
		/// <summary>
		/// As a ref VARIANT, Data goes in with the caller's value and comes back holding whatever
		/// the component wrote, so the caller must read Data after the call, not the object it
		/// passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
		bool GetCharacterPositionData([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Data);
		/// <summary>
		/// The out VARIANT needs no initial value; the caller receives a new object from the
		/// component.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
		bool GetCharacterPositionDataSize([Out, MarshalAs(UnmanagedType.Struct)] out object DataSize);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
		bool GetConfidenceData([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Data);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
		bool GetConfidenceDataSize([Out, MarshalAs(UnmanagedType.Struct)] out object DataSize);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
		bool GetOCRResults([Out, MarshalAs(UnmanagedType.Struct)] out object OCRResults);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
		bool InitializeComponent();
		/// <summary>
		/// All five parameters are ref VARIANTs, so each one can carry input, output or both, and
		/// the caller reads them back after the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
		bool InternalFunction([In] int Type, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param1, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param2, 
			[In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param3, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param4, 
			[In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param5);
		/// <summary>
		/// The handle crosses as a 32-bit int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
		bool OpenImageFromDIB([In] int DIBHandle);
		/// <summary>
		/// The file name is sent as a BSTR, together with the page number.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
		bool OpenImageFromFile([In, MarshalAs(UnmanagedType.BStr)] string ImageName, [In] int PageNumber);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
		bool PerformImageOCR();
	}
	#endregion
	#region CoClass vs_iris
	// CoClass vs_iris wrapper class ( CLSID: 1EDB80D3-27E9-4FE6-94BC-B553055B3C8F )
	// Implements _IirisocrEvents C# event interface
	[ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Vs_Iris_OCR._IirisocrEvents\0\0"), Guid("1EDB80D3-27E9-4FE6-94BC-B553055B3C8F")]
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed)]
	public class vs_irisClass : Iirisocr, vs_iris, _IirisocrEvents_Event
	{
		/// <summary>
		/// Every method here repeats an Iirisocr member with the same DispId and signature. The
		/// extern InternalCall bodies have no managed code: the runtime creates the COM object from
		/// the CLSID and forwards each call to it, and FLicensed marks the coclass as licensed for
		/// creation. Keep these in step with the interface when either changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(900)]
		public extern virtual int GetErrorListNumErrors();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(901)]
		public extern virtual int GetErrorListErrorNumber([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(902)][return: MarshalAs(UnmanagedType.BStr)] 
		public extern virtual string GetErrorListShortDescription([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(903)][return: MarshalAs(UnmanagedType.BStr)] 
		public extern virtual string GetErrorListLongDescription([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(904)][return: MarshalAs(UnmanagedType.BStr)] 
		public extern virtual string GetErrorListExtraInfo([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(905)][return: MarshalAs(UnmanagedType.BStr)] 
		public extern virtual string GetErrorListSourceFileName([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(906)]
		public extern virtual int GetErrorListSourceFileLineNumber([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(907)]
		public extern virtual int GetLastErrorNumber();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(908)][return: MarshalAs(UnmanagedType.BStr)] 
		public extern virtual string GetLastErrorShortDescription();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(909)][return: MarshalAs(UnmanagedType.BStr)] 
		public extern virtual string GetLastErrorLongDescription();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(910)][return: MarshalAs(UnmanagedType.BStr)] 
		public extern virtual string GetLastErrorExtraInfo();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(911)][return: MarshalAs(UnmanagedType.BStr)] 
		public extern virtual string GetLastErrorSourceFileName();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(912)]
		public extern virtual int GetLastErrorSourceFileLineNumber();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
		public extern virtual bool CloseImage();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(39)]
		public extern virtual bool ConvertListFile([In, MarshalAs(UnmanagedType.BStr)] string ListFileFilename, [In, MarshalAs(UnmanagedType.BStr)] string OutputFilename, 
			[In] int ConversionFormat);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
		public extern virtual bool ConvertListFileToPDF([In, MarshalAs(UnmanagedType.BStr)] string ListFileFilename, [In, MarshalAs(UnmanagedType.BStr)] string OutputFilename);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(41)]
		public extern virtual bool PerformZoneOCR([In] float LeftX, [In] float TopY, [In] float Width, [In] float Height);
		/// <summary>
		/// The result is a VARIANT chosen by Type and Index, so callers must check its runtime type
		/// before casting.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(42)][return: MarshalAs(UnmanagedType.Struct)] 
		public extern virtual object GetJSResult([In] int Type, [In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
		public extern virtual bool ConvertPages([In, MarshalAs(UnmanagedType.BStr)] string InputFilename, [In] int StartPageNumber, [In] int EndPageNumber, 
			[In, MarshalAs(UnmanagedType.BStr)] string OutputFilename, [In] int ConversionFormat);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(38)]
		public extern virtual bool ConvertPagesToPDF([In, MarshalAs(UnmanagedType.BStr)] string InputFilename, [In] int StartPageNumber, [In] int EndPageNumber, 
			[In, MarshalAs(UnmanagedType.BStr)] string OutputFilename);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
		public extern virtual bool DeinitializeComponent();
		/// <summary>
		/// Same in/out VARIANT pattern as the interface: the data arrives in the object left in
		/// Data after the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
		public extern virtual bool GetCharacterPositionData([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Data);
		/// <summary>
		/// The size comes back as a VARIANT, not an int, so it must be converted before use.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
		public extern virtual bool GetCharacterPositionDataSize([Out, MarshalAs(UnmanagedType.Struct)] out object DataSize);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
		public extern virtual bool GetConfidenceData([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Data);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
		public extern virtual bool GetConfidenceDataSize([Out, MarshalAs(UnmanagedType.Struct)] out object DataSize);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
		public extern virtual bool GetOCRResults([Out, MarshalAs(UnmanagedType.Struct)] out object OCRResults);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
		public extern virtual bool InitializeComponent();
		/// <summary>
		/// All five Param arguments are passed by reference and can be replaced by the component.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
		public extern virtual bool InternalFunction([In] int Type, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param1, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param2, 
			[In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param3, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param4, 
			[In, Out, MarshalAs(UnmanagedType.Struct)] ref object Param5);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
		public extern virtual bool OpenImageFromDIB([In] int DIBHandle);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
		public extern virtual bool OpenImageFromFile([In, MarshalAs(UnmanagedType.BStr)] string ImageName, [In] int PageNumber);
		/// <summary>
		/// Takes no arguments; it works on whatever image the component currently holds.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
		public extern virtual bool PerformImageOCR();
	}
	#endregion
}
