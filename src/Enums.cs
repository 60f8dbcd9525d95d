/// <summary>
/// Declares the game's shared enums: movement states, server regions, connection and authentication
/// states, purchase and game modes, room joining, lobby and matchmaking kinds, what to sync for
/// rigidbodies and transforms, and log detail.
/// </summary>
public enum CharacterState : int {
  Idle   = 0,
  Walking= 1,
  Trotting= 2,
  Running= 3,
  Jumping= 4,
}
public enum CloudServerRegion : int {
  EU     = 0,
  US     = 1,
  Asia   = 2,
  Japan  = 3,
}
public enum ConnectionState : int {
  Disconnected= 0,
  Connecting= 1,
  Connected= 2,
  Disconnecting= 3,
  InitializingApplication= 4,
}
public enum CustomAuthenticationType : byte {
  Custom = 0,
  Steam  = 1,
  Facebook= 2,
  /// <summary>
  /// None takes 255, the top of the byte range, apart from the low numbered kinds.
  /// </summary>
  None   = 255,
}
public enum GameCurrentlyPurchasing : int {
  none   = 0,
  single = 1,
  multiplayer= 2,
  fullgame= 3,
}
[System.Serializable]
public enum GameType : int {
  gui    = 0,
  timetrial= 1,
  championship= 2,
  multiplayer= 3,
}
internal enum JoinType : int {
  CreateGame= 0,
  JoinGame= 1,
  JoinRandomGame= 2,
  JoinOrCreateOnDemand= 3,
}
public enum LobbyType : byte {
  /// <summary>
  /// Numbering starts at 1, so a zero-initialized LobbyType field holds no named value.
  /// </summary>
  Default= 1,
  SqlLobby= 2,
}
public enum MatchmakingMode : byte {
  FillRoom= 0,
  SerialMatching= 1,
  RandomMatching= 2,
}
public enum OnSerializeRigidBody : int {
  OnlyVelocity= 0,
  OnlyAngularVelocity= 1,
  All    = 2,
}
public enum OnSerializeTransform : int {
  OnlyPosition= 0,
  OnlyRotation= 1,
  OnlyScale= 2,
  PositionAndRotation= 3,
  All    = 4,
}
public enum PhotonLogLevel : int {
  ErrorsOnly= 0,
  Informational= 1,
  Full   = 2,
}
