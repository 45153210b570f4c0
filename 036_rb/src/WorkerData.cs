/// <summary>
/// Delegate type for a callback that receives only the sending object.
/// </summary>
internal delegate void Perform(object sender);
