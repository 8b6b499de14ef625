/// <summary>
/// Empty internal class declaring no fields, methods or base type.
/// </summary>
internal class CLootTable
{
}
