// Stand-in for the CnControls touch-controls asset: the virtual button and its registry that
// SimpleButton calls (no script reads them back, so they keep nothing), and the
// ButtonInputHelper component (the stand-in has no UI raycaster, so it holds nothing).
using UnityEngine;

namespace CnControls
{
	public class VirtualButton
	{
		public VirtualButton(string name) { }
		public void Press() { }
		public void Release() { }
	}

	public static class CnInputManager
	{
		public static void RegisterVirtualButton(VirtualButton button) { }
		public static void UnregisterVirtualButton(VirtualButton button) { }
	}

	public class ButtonInputHelper : MonoBehaviour { }
}
