/// <summary>
/// Lists four player events, slide, jump, trip and death, as values 0 to 3.
/// </summary>
public enum DustCategories
{
	OnSlide,
	OnJump,
	OnTrip,
	OnDeath
}
