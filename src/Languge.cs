/// <summary>
/// Table languages; GameLauncher.getLangugeName falls back to English.
/// </summary>
public enum Languge
{
	Chinese,
	English,
	Japanese,
	Spanish,
	French,
	TraditionalChinese,
	Korean,
}
