/*
 * Plays a named run of dialogue lines. SelectEvent picks the entry. Each TextChange call shows the
 * line at text_cnt: it anchors the label left, right or centre from the line's pos, calls
 * CM.CharaOn, sets the text and advances text_cnt. When the following line's chara is "End", the
 * tap button gives way to the close button and the counter restarts at 0.
 */
using UnityEngine;

public class TextManager : MonoBehaviour
{
    private TextSetting.Data data;

    [SerializeField]
    private GameManager GM;
    [SerializeField]
    private CharacterManager CM;
    [SerializeField]
    private UILabel SerifuLabel;
    [SerializeField]
    private GameObject BtnTap;
    [SerializeField]
    private GameObject UpscreenCloseBtn;
    [SerializeField]
    private TextSetting Text;

    public int text_cnt;//0始まりであることに注意

    public void SelectEvent(string name)
    {
        // Keeps the last entry whose name matches; with no match, data stays as it was.
        for (int i = 0; i < Text.data.Length; i++)
        {
            if (Text.data[i].name == name)
            {
                this.data = Text.data[i];
            }
        }
    }
    
    /// <summary>
    /// テキストの表示
    /// </summary>
    public void TextChange(int num = 0)
    {
        // Only a nonzero num jumps; 0 continues from text_cnt. The check looks one line ahead, so
        // param needs an entry after each shown line. With charas A, B, End, two calls show A,
        // then B, and reset the counter to 0.
        if (num != 0)
        {
            text_cnt = num;
        }

        if (data.param[text_cnt + 1].chara.ToString() == "End")
        {
            BtnTap.SetActive(false);
            UpscreenCloseBtn.SetActive(true);
            TextProcessing(text_cnt);
            text_cnt = 0;
        }
        else
        {
            BtnTap.SetActive(true);
            UpscreenCloseBtn.SetActive(false);
            TextProcessing(text_cnt);
            Debug.Log(text_cnt);
        }
    }

    void TextProcessing(int num)
    {
        var pos = data.param[num].pos.ToString();
        var chara = data.param[num].chara.ToString();
        if (pos == "Left")
        {
            SerifuLabel.leftAnchor.absolute = 152;
            SerifuLabel.rightAnchor.absolute = 0;
            SerifuLabel.ResetAndUpdateAnchors();
            SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
        }
        else if (pos == "Right")
        {
            SerifuLabel.leftAnchor.absolute = 11;
            SerifuLabel.rightAnchor.absolute = -141;
            SerifuLabel.ResetAndUpdateAnchors();
            SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
        }
        else if (pos == "Center")
        {
            SerifuLabel.leftAnchor.absolute = 76;
            SerifuLabel.rightAnchor.absolute = -76;
            SerifuLabel.ResetAndUpdateAnchors();
            SerifuLabel.pivot = UIWidget.Pivot.Top;
        }

        //生成があるから順番注意
        CM.CharaOn(chara, pos);
        SerifuLabel.text = data.param[num].text;
        text_cnt++;
    }

    /// <summary>
    /// Reads the action at text_cnt, which after TextProcessing is the line following the one
    /// shown.
    /// </summary>
    public int SetAction()
    {
        return data.param[text_cnt].action;
    }
}
