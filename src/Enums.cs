/// <summary>
/// A board cell: Space is empty, a Stone only leaves when its counter runs out.
/// </summary>
public enum BoxColor
{
    Space, Red, Green, Blue, Yellow, Purple, Stone
}

/// <summary>
/// In the order of the item markers, as ControlItem.UseItem casts the button's int.
/// </summary>
public enum Item
{
    Change1, Break, Change9
}

public enum GameMode
{
    Casual, Classic, Survival
}

public enum IngameMenu
{
    Casual, ClassicAndSurvival
}

public enum IngameMode
{
    Play, Lost, GameOver
}
