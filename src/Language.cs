/// <summary>
/// PlayerPrefs "language": ENGLISH, any other value is Arabic.
/// </summary>
public enum Language {
	ENGLISH = 0
}
