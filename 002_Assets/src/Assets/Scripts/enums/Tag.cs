/// <summary>
/// Int-backed tags; None equals zero, the default when unassigned.
/// </summary>
public enum Tag : int
{
    None,
    Tomato,
    Cheese,
    Corn,
    Brocolli,
    Carrot,
    Pizza,
    Burger,
    Apple,
    Knife,
    Pot,
    Pan,
    Spatula
}
