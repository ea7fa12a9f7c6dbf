// Stand-in for the CnControls touch-controls asset: virtual buttons kept by name, and the
// ButtonInputHelper component (the stand-in has no UI raycaster, so it holds nothing).
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
	public class VirtualButton
	{
		public string Name { get; private set; }
		public bool IsPressed { get; private set; }
		public VirtualButton(string name) { Name = name; }
		public void Press() { IsPressed = true; }
		public void Release() { IsPressed = false; }
	}

	public static class CnInputManager
	{
		static readonly Dictionary<string, List<VirtualButton>> buttons = new Dictionary<string, List<VirtualButton>>();

		public static void RegisterVirtualButton(VirtualButton button)
		{
			List<VirtualButton> list;
			if (!buttons.TryGetValue(button.Name, out list)) buttons[button.Name] = list = new List<VirtualButton>();
			list.Add(button);
		}

		public static void UnregisterVirtualButton(VirtualButton button)
		{
			List<VirtualButton> list;
			if (buttons.TryGetValue(button.Name, out list)) list.Remove(button);
		}
	}

	public class ButtonInputHelper : MonoBehaviour { }
}
