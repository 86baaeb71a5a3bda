// Stand-in for the platform layer's Unity.BC.GamingPlatforms namespace (not available here), named by a using directive in the game.

namespace Unity.BC.GamingPlatforms;

public enum GamingPlatformType { }
