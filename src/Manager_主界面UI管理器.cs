/*
 * Runs the main menu. Start sets the language toggles from the saved 设置_英语 value; a language
 * chosen after that is saved and the scene reloads to apply it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/*
UI镜头
*/
public class Manager_主界面UI管理器 : MonoBehaviour
{
    //UI
    [Header("UI")]
    public Toggle UI_选项框_语言_简体中文;
    public Toggle UI_选项框_语言_English;

    //状态
    [Header("状态")]
    public bool 状态_语言设定 = true;

    void Start()
    {
        if (PlayerPrefs.GetInt("设置_英语", 0) == 1)
        {
            UI_选项框_语言_简体中文.isOn = false;
        }
        else
        {
            UI_选项框_语言_English.isOn = false;
        }
        // Cleared only after the toggles are set, so change events raised above cannot save a
        // language and reload.
        状态_语言设定 = false;
    }

    void Update()
    {

    }

    // 场景切换
    public void 事件_场景切换(string 场景名)
    {
        SceneManager.LoadScene(场景名);
    }

    // 语言切换
    public void 事件_语言切换(int 语言)
    {
        if (状态_语言设定 == false)
        {
            PlayerPrefs.SetInt("设置_英语", 语言);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
