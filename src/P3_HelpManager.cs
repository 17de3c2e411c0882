/*
 * Each time the object is enabled, it shows one of three help panels chosen by _index 0, 1 or 2
 * and hides the other two. Any other index leaves all three panels as they were.
 */
using UnityEngine;



public class P3_HelpManager : MonoBehaviour
{
    
    public GameObject _help1, _help2, _help3;
	public int _index;


    void OnEnable()
    {
        if (_index == 0)
        {
            _help1.SetActive(true);
            _help2.SetActive(false);
            _help3.SetActive(false);
        }
        else if (_index == 1)
        {
            _help1.SetActive(false);
            _help2.SetActive(true);
            _help3.SetActive(false);
        }
        else if (_index == 2)
        {
            _help1.SetActive(false);
            _help2.SetActive(false);
            _help3.SetActive(true);
        }




    }
}
