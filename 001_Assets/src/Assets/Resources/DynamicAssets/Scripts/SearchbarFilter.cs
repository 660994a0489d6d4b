/// <summary>The text a state search bar filters a dropdown's states by</summary>
public struct SearchbarFilter
{
    public string Filter;
    public StateSearchBar Searchbar;
}
