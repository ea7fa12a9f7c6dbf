// Stand-in for UnityEngine.EventSystems' pointer interfaces: a touch is the host calling
// OnPointerDown/OnDrag/OnPointerUp with a PointerEventData.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
