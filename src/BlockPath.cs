/// <summary>
/// Holds an x,y pair starting at -1,-1 and a stop flag starting false.
/// </summary>
public class BlockPath {
	public bool stop;
	public int x;
	public int y;
	public BlockPath()
	{
		this.stop = false;
		this.x = -1;
		this.y = -1;
	}
}
