using UnityEngine;
using UnityEngine.SceneManagement;

public class Changescene : MonoBehaviour
{
    // نام سناریویی که می‌خواهید به آن بروید
    public string newSceneName = "NewSceneName";

    // این تابع برای تغییر صحنه فراخوانی می‌شود
    public void ChangeScene()
    {
        SceneManager.LoadScene(newSceneName);
    }
}
