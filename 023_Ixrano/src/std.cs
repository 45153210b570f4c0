/// <summary>
/// Callback signature that takes a read request's event arguments and returns nothing.
/// </summary>
internal delegate void Perform(Ixrano.Sdp.ECU.ReadRequestEventArgs e);
