/// <summary>CPUs of a custom lobby: none, fill the free slots, or a fixed number (the value minus one).</summary>
public enum LobbyCPUsNumberSetting
{
	None,
	Fill,
	One,
	Two,
	Three,
	Four,
	Five,
	Six
}
