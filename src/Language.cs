/// <summary>
/// Language members in order; English is 0, the default value.
/// </summary>
public enum Language
{
    English,
    Vietnamese,
    Russian,
    Spanish,
    French,
    Japanese,
    Korean,
    Thai,
    Arabic,
    Chinese,
    Portuguese,
    German,
    Italian,
    Indonesian,
    Turkish
}
