// GameMaster.ResetCallback: the objects that must go back to their start when a round is reset.
public delegate void GameMasterCallback ();
