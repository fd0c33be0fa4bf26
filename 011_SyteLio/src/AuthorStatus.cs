namespace SyteLio {
  using System;

  /// <summary>
  /// The status values WSAuthorControlImplService.setAuthorStatus takes.
  /// </summary>
  public class AuthorStatus {
    public const int Quality = 1;
    public const int Veteran = 2;
  }
}
