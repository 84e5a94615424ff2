using UnityEngine;
public class PlayerRankingItem : MonoBehaviour
{
    private bool isCurrentUser = false;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }
    void Show()
    {
        this.gameObject.SetActive(true);
    }
    public void InitRankItem(bool isCurrentUser)
    {
        this.isCurrentUser = isCurrentUser;
        Show();
    }
}
