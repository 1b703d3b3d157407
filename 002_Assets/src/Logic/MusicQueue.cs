/// <summary>
/// A piece of music waiting to play after the current one.
/// </summary>
public class MusicQueue
{
	private SOUND _id;
	private float _volume;
	private bool _loop;

	public MusicQueue(SOUND pId, float pVolume, bool pLoop)
	{
		_id = pId;
		_volume = pVolume;
		_loop = pLoop;
	}

	public SOUND id
	{
		get { return _id; }
	}

	public float volume
	{
		get { return _volume; }
	}

	public bool loop
	{
		get { return _loop; }
	}
}
