// Menu and navigation actions that an input device maps to its keys or buttons.
public enum UIKey
{
	Up,
	Down,
	Left,
	Right,
	Confirm,
	Cancel,
	Start,
	Select,
	Option1,
	Option2,
	BumperL,
	BumperR,
	TriggerL,
	TriggerR,
	L3,
	R3,
	Up2,
	Down2,
	Left2,
	Right2,
	Pause,
	PauseButtons_EmoteLeft_button,
	PauseButtons_EmoteRight_Button
}
