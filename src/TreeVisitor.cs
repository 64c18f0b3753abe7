/// <summary>
/// Callback that takes one value of type T and returns nothing.
/// </summary>
public delegate void TreeVisitor<T>(T data);
