// Stands in for the InMobi plugin's banner positions; the callers name the bottom centre three ways.
public enum InMobiAdPosition
{
	BottomCenter,
	InMobiAdPositionBottomCenter = BottomCenter,
	BOTTOM_CENTER = BottomCenter
}
