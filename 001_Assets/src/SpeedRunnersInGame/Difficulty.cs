// Campaign difficulty; its value is the difficulty index that the campaign menu and the CPUs use.
public enum Difficulty
{
    Easy,
    Medium,
    Hard,
    Unfair
}
