// Replaces GoKit's enums (Prime31 GoKit): the easings the game names (Linear is the default),
// the loop types and the material colour a tween moves.
public enum GoEaseType { Linear, SineIn, SineOut, SineInOut, ExpoIn, ExpoInOut, ElasticOut }

public enum GoLoopType { RestartFromBeginning, PingPong }

public enum GoMaterialColorType { Color }
