// The movement directions (Move*) are the same values as the directions that the profile editor rebinds
public enum InputDirection
{
    Up,
    Down,
    Left,
    Right,
    MoveUp = Up,
    MoveDown = Down,
    MoveLeft = Left,
    MoveRight = Right
}
