// Stands in for CurvedText, a third-party UI script: a Text that bends its line along a curve. A small
// working replacement written from the game's calls: it is a Text (the bend is not drawn here).
public class CurvedText : UnityEngine.UI.Text { }
