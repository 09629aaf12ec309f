using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Vs_Iris_OCR {
	#region Interface _IirisocrEvents
	// Event interface _IirisocrEvents ( IID: B9782E47-E1A2-4184-A1B8-BE2BA192A763 ), the one the
	// event provider's Init spells in bytes; the engine declares no events on it.
	[ComImport, Guid("B9782E47-E1A2-4184-A1B8-BE2BA192A763"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _IirisocrEvents
	{
	}

	// C# event interface for _IirisocrEvents, served by _IirisocrEvents_EventProvider
	[ComEventInterface(typeof(_IirisocrEvents), typeof(_IirisocrEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _IirisocrEvents_Event
	{
	}
	#endregion
	#region Interface vs_iris
	// Coclass interface vs_iris: "new vs_iris()" creates vs_irisClass
	[ComImport, Guid("6EEB6E45-E1D0-46D2-B2CC-AD20071659A8"), CoClass(typeof(vs_irisClass))]
	public interface vs_iris : Iirisocr, _IirisocrEvents_Event
	{
	}
	#endregion

	sealed partial class _IirisocrEvents_EventProvider
	{
		// unadvises every sink helper from the connection point, then releases the connection point
		public void Finalize()
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					return;
				foreach (_IirisocrEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				m_aEventSinkHelpers.Clear();
				if (Marshal.IsComObject(m_ConnectionPoint))
					Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
	}
}
