/*
 * Shows a running count of enabled enemies in a text mesh, adding one per enable message and
 * subtracting one per disable; enemies enabled before Awake are not counted.
 */
using UnityEngine;

public class TestShowEnemyCount : MonoBehaviour {

    public TextMesh     _text;
    private int         count;
    
    void Awake () {
        Messenger<Abstract_Enemy, bool>.AddListener(Messages.ENEMY_ENABLED, OnEnemyAdded);	
	}

    private void OnDestroy()
    {
        Messenger<Abstract_Enemy, bool>.RemoveListener(Messages.ENEMY_ENABLED, OnEnemyAdded);
    }

    private void OnEnemyAdded(Abstract_Enemy e, bool enabl)
    {
        count += enabl ? 1 : -1;
        _text.text = count.ToString();
    }
}
