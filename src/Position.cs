/// <summary>
/// Player position bits as Player.GetPosition returns them (bit 0 is the goalkeeper).
/// </summary>
public enum Position
{
	Goalkeeper = 1
}
