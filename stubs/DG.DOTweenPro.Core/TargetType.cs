// Stand-in for DOTween Pro's core namespace (DG.DOTweenPro.Core; not available here), named by using directives in the game.

namespace DG.DOTweenPro.Core;

public enum TargetType { }
