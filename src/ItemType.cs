/// <summary>
/// A block slot's content: BlockScript takes a Train or Barigade from a pool and skips Nothing.
/// </summary>
public enum ItemType {
	Nothing,
	Train,
	Barigade
}
