using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One screen of the game. Showing it refreshes its data delegates and gives its delegates
/// control; hiding it takes the control back.
/// </summary>
public class SceneContainer : MonoBehaviour {

	public List<GameObject> deles = new List<GameObject>();
	public List<IRefreshData> dataDeles = new List<IRefreshData>();

	public void showScene() {
		gameObject.SetActive(true);
		foreach (IRefreshData dele in dataDeles) {
			dele.refreshData();
		}
		setDelesControl(true);
	}

	public void hideScene() {
		setDelesControl(false);
		gameObject.SetActive(false);
	}

	private void setDelesControl(bool enable) {
		foreach (GameObject dele in deles) {
			IDisableControl control = dele.GetComponent<IDisableControl>();
			if (control != null) {
				control.setEnableControl(enable);
			}
		}
	}
}
