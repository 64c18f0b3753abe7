/// <summary>
/// Names five tutorial arrows: left, right, back, front and bonus meter.
/// </summary>
public enum TutorialArrowsOptions
{
	LeftArrow,
	RightArrow,
	BackArrow,
	FrontArrow,
	BonusMeterArrow
}
