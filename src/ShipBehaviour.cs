/// <summary>
/// How a ship meets the krakens: Offensive ones seek and attack them, Defensive ones keep away and
/// never strike back, Neutral ones ignore them and fire only at a kraken that attacks them.
/// </summary>
public enum ShipBehaviour
{
    Offensive,
    Defensive,
    Neutral
}
