/*
 * Describes which lanes a track piece allows. Each lane sits at a bottom, top or center height and
 * has its own bit. Composite values combine these bits. IsAvailablePath checks whether a set of
 * lanes is allowed. GetRandomAvailablePathOffset turns the allowed lanes into a sideways offset in
 * half-unit steps.
 */
using UnityEngine;

public class AvailablePath : MonoBehaviour {

    public AvailablePathEnum AllowedPath = AvailablePathEnum.All;

    private Playr player;
    private bool processed;

    public enum AvailablePathEnum
    {
        //single paths
        None = 0,
		
		RightBottom = 1,
        LeftBottom = 2,
        CenterBottom = 4,
		
		RightTop = 8,
		LeftTop = 16,
		CenterTop = 32,
		
		RightCenter = 64,
		LeftCenter = 128,
		CenterOnly=256,

        // Center in any Layer
        Center = 4 + 32 + 256,
        Left = 2 + 16 + 128,
        Right = 1 + 8 + 64,

        //multiple options
        LeftOrRight = Left + Right,
        CenterOrRight = Center + Right,
        CenterOrLeft = Center + Left,
		Top = RightTop + LeftTop + CenterTop,
		Bottom = RightBottom + LeftBottom + CenterBottom,
        TopOrBottom = Top + Bottom,

        //all
        All = Center | Left | Right | Top | Bottom,
    }
	
	public bool IsAvailablePath(AvailablePathEnum dir)
	{
		// Without this check, None would always pass, because any value ANDed with 0 equals 0.
		if (dir == AvailablePathEnum.None)
			return false;
		
        // Every bit of dir must be allowed. With CenterOrLeft, Left passes but LeftOrRight fails,
        // because the Right bits are missing.
        return (AllowedPath & dir) == dir;
	}
	
	public float GetRandomAvailablePathOffset()
	{
		int multiplier = 0;
		
		switch (AllowedPath)
		{
            case AvailablePathEnum.All:
                multiplier = UnityEngine.Random.Range(-1, 2);
                break;

            case AvailablePathEnum.Center:
                multiplier = 0;
                break;

            case AvailablePathEnum.CenterOrLeft:
                multiplier = UnityEngine.Random.Range(-1, 1);
                break;

            case AvailablePathEnum.CenterOrRight:
                multiplier = UnityEngine.Random.Range(0, 2);
                break;

            case AvailablePathEnum.Left:
                multiplier = -1;
                break;

            case AvailablePathEnum.Right:
                multiplier = 1;
                break;

            case AvailablePathEnum.LeftOrRight:
                multiplier = (UnityEngine.Random.Range(0, 2) * 2) - 1;
                break;
		}
		
		// The multiplier is turned into half units, so Left gives -0.5 and Right gives 0.5. Values
		// not listed in the switch, such as TopOrBottom, give 0.
		return multiplier * 0.5f;
	}
	
    void Start()
    {
        if (player == null)
        {
            player = GameManager.Instance.GetPlayerGO().GetComponent<Playr>();
            if (AllowedPath == AvailablePathEnum.TopOrBottom)
            {
                float value = UnityEngine.Random.value;
                if (value >= 0.5)
                    AllowedPath = AvailablePathEnum.Top;
                else
                    AllowedPath = AvailablePathEnum.Bottom;
            }
        }
    }
}
