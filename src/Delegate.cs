/// <summary>
/// Two callback types that take no arguments and return nothing.
/// </summary>
public delegate void DaojishiOver();
public delegate void ExeFunction();
