/// <summary>
/// Lists scene identifiers; values number from zero by position, so reordering changes them.
/// </summary>
public enum LoadingScene {
  Menu,
  f_desert,
  f_underground,
  f_port,
  f_Airport,
  f_SnowMap,
  f_RacerMap,
  f_SandGround,
  f_Ruin,
  f_Mars,
  f_SandTrain,
  f_BigCity,
  f_SnowMountains,
  f_SpaceStation,
  f_Samurai,
  f_Island,
  f_Egypt,
  Lobby18
}
