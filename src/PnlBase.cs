/*
 * Base panel whose visibility is its GameObject's active state; closePnl goes through initPnl, so
 * overriding initPnl also changes closing.
 */
using UnityEngine;

public class PnlBase : MonoBehaviour
{
    public bool IsActive
    {
        get { return gameObject.activeInHierarchy; }
    }

	public virtual void initPnl()
	{
		gameObject.SetActive(false);
	}

	public virtual void setPnl()
	{
		gameObject.SetActive(true);
	}

	public virtual void closePnl()
	{
		initPnl();
	}
}
