using UnityEngine;

/// <summary>
/// Keeps the road endless: the world scrolls toward the rider on -z (Move), so a piece whose end
/// has passed the rider goes to the front again, and objects are spawned ahead at intervals.
/// </summary>
public class RoadManager : MonoBehaviour
{
    public static RoadManager instance;

    [SerializeField] private Road[] _roads;
    [SerializeField] private PoolManager[] _pools;
    [SerializeField] private Transform _spawnPoint;

    private Vector3 _start;
    private int _last;
    private float _spawnTime;

    private void Awake()
    {
        instance = this;
        _start = _roads[0].transform.position;
    }

    /// <summary>
    /// Lines the pieces up from the first piece's starting place, each at the previous one's end.
    /// </summary>
    public void Straight()
    {
        _roads[0].transform.position = _start;
        for (int i = 1; i < _roads.Length; i++)
        {
            _roads[i].transform.position = _roads[i - 1]._extender.position;
        }
        _last = _roads.Length - 1;
        _spawnTime = 0;
    }

    private void Update()
    {
        GameManager game = GameManager.instance;
        PlayerControl player = PlayerControl.instance;
        if (game._mainMenu || game._paused || player._flagDead) return;

        float riderZ = player.transform.position.z;
        for (int i = 0; i < _roads.Length; i++)
        {
            if (i != _last && _roads[i]._extender.position.z < riderZ)
            {
                _roads[i].transform.position = _roads[_last]._extender.position;
                _last = i;
                // Re-enabling lets the piece's spots, object sets and vehicles roll again.
                _roads[i].gameObject.SetActive(false);
                _roads[i].gameObject.SetActive(true);
            }
        }

        _spawnTime += Time.deltaTime;
        if (_pools.Length > 0 && _spawnTime >= game._objectSpawnTime)
        {
            _spawnTime = 0;
            _pools[Random.Range(0, _pools.Length)].Pool(_spawnPoint.position);
        }
    }
}
