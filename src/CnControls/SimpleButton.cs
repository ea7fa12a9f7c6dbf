/*
 * A UI button component that passes pointer presses to a registered virtual button and, depending
 * on its flags, to flags or calls on the player aircraft controller. Pointer down sets the chosen
 * flags true and pointer up sets them false, while the rocket case only fires on press. The
 * virtual button is registered while enabled and unregistered when disabled.
 */
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
	public class SimpleButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
	{
		// Chama variáveis do script do player
		private Ctrl_Aircraft_LE player;

		// Propriedade
		public string ButtonName = "Jump";

		// Controla qual botão foi pressionado
		public bool isRocketButton;
		public bool isControlButton;

		public bool isTurnLeftButton;
		public bool isTurnRightButton;
		public bool isTiltLeftButton;
		public bool isTiltRightButton;
		public bool isPullButton;
		public bool isPushButton;

		private VirtualButton _virtualButton;

		void Awake()
		{
			gameObject.AddComponent<ButtonInputHelper>(); // Creates a ButtonInputHelper button so it can listen for clicks.

			// Awake looks up the aircraft by exact object name; if no object has that name, Find
			// returns null and this line throws.
			player = GameObject.Find("PlayerAircraft_LE").GetComponent<Ctrl_Aircraft_LE>();
		}

		void OnEnable()
		{
			// The same VirtualButton is reused across disable and enable cycles, so ButtonName is
			// read only on the first enable.
			_virtualButton = _virtualButton ?? new VirtualButton(ButtonName);
			CnInputManager.RegisterVirtualButton(_virtualButton);
		}

		void OnDisable()
		{
			CnInputManager.UnregisterVirtualButton(_virtualButton);
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			_virtualButton.Release();

			if(!isRocketButton)
			{
				// A button that is neither rocket nor control acts as the gun trigger; a control
				// button sets every movement flag that is ticked, so several can change at once.
				if (!isControlButton)
				{
					player.playerGunfireOn = false;
				}	else
				{
					if(isTurnLeftButton)
					{
						player.turnLeftByDevice = false;
					}
					if (isTurnRightButton)
					{
						player.turnRightByDevice = false;
					}
					if (isTiltLeftButton)
					{
						player.tiltLeftByButton = false;
					}
					if (isTiltRightButton)
					{
						player.tiltRightByButton = false;
					}
					if (isPullButton)
					{
						player.pullByButton = false;
					}
					if (isPushButton)
					{
						player.pushByButton = false;
					}
				}
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_virtualButton.Press();

			if (!isRocketButton)
			{
				if (!isControlButton)
				{
					player.playerGunfireOn = true;
				}
				else
				{
					if (isTurnLeftButton)
					{
						player.turnLeftByDevice = true;
					}
					if (isTurnRightButton)
					{
						player.turnRightByDevice = true;
					}
					if (isTiltLeftButton)
					{
						player.tiltLeftByButton = true;
					}
					if (isTiltRightButton)
					{
						player.tiltRightByButton = true;
					}
					if (isPullButton)
					{
						player.pullByButton = true;
					}
					if (isPushButton)
					{
						player.pushByButton = true;
					}
				}
			} else
			{
				// Rocket fire happens once per press with nothing to release; a rocket button also
				// marked as control only drives the virtual button.
				if (!isControlButton)
				{
					player.PlayerRocketfireOn();
				}
			}
		}
	}
}
