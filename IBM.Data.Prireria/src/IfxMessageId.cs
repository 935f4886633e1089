namespace IBM.Data.Prireria
{
  /// <summary>
  /// Reasons given to ADP.InitializationFailed when the driver library cannot be located or
  /// loaded (IfxInterop.Init). The numbers share one range with the codes passed there
  /// directly: 8 (structure size mismatch), 9 (shared memory security) and 10 (driver version),
  /// so those are skipped.
  /// </summary>
  internal static class IfxMessageId
  {
    internal const int ERROR_APPPATH_SHORT_LENGTH = 1;
    internal const int ERROR_INSTALLED_COPY_NOT_FOUND = 2;
    internal const int ERROR_REGISTRY_VALUE_NOT_FOUND = 3;
    internal const int ERROR_ADONET_NET_DRIVER_NOT_FOUND = 4;
    internal const int ERROR_CANT_LOAD_ADONET_DRIVER = 5;
    internal const int ERROR_CANT_READ_ADONET_DRIVER_TYPE = 6;
    internal const int ERROR_READ_ADONET_DRIVER_TYPE_MISMATCH = 7;
    internal const int ERROR_CTC_DETECTED_BUT_APP_LOADED = 11;
  }
}
