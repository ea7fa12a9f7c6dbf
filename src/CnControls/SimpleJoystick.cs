using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
	public class SimpleJoystick : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler
	{
		// Chama variáveis do script do player
		private Ctrl_Aircraft_LE player;

		// How far (in screen pixels) the stick moves from the touch point to give full input.
		public float MovementRange = 50f;

		// Where the pointer went down; drags are measured from here.
		private Vector2 _touchPoint;

		void Awake()
		{
			// The player is found by exact object name; if no such object exists, Find returns
			// null and this line throws.
			player = GameObject.Find("PlayerAircraft_LE").GetComponent<Ctrl_Aircraft_LE>();
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_touchPoint = eventData.position;
		}

		/// <summary>
		/// The offset from the touch point over MovementRange, clamped to -1..1, sets the player's
		/// roll (right = +1) and pitch (up = +1) input.
		/// </summary>
		public void OnDrag(PointerEventData eventData)
		{
			Vector2 offset = eventData.position - _touchPoint;

			player.horizontalValue = Mathf.Clamp(offset.x / MovementRange, -1f, 1f);
			player.verticalValue = Mathf.Clamp(offset.y / MovementRange, -1f, 1f);
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			player.horizontalValue = 0f;
			player.verticalValue = 0f;
		}
	}
}
