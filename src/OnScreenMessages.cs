/*
 * Shows a scrolling list of recent messages in the top-right corner. The static Add forwards to
 * the most recently awakened instance and drops messages when none exists. Awake builds 20 rows,
 * each a black shadow plus a coloured label, placed 20 pixels lower and 5% more transparent than
 * the row above. AddMessage pushes the newest message into row 0, moves the rest down, discards
 * the oldest and echoes it to the Unity console.
 */
using UnityEngine;

public class OnScreenMessages : MonoBehaviour {

    /// <summary>
    /// Each Awake overwrites this, so with several instances only the last one receives messages.
    /// </summary>
    private static OnScreenMessages Instance = null;

    private GUIText[] m_labels = new GUIText[NUM_MESSAGES];
    private GUIText[] m_dropShadows = new GUIText[NUM_MESSAGES];
    private string[] m_messages = new string[NUM_MESSAGES];
    
    public const int NUM_MESSAGES = 20;
    public static Color TEXT_COLOUR = new Color(0.96f, 0.03f, 0.49f);
    public static Color SHADOW_COLOUR = new Color(0.0f, 0.0f, 0.0f);

    public const float LABEL_ALPHA_DROPOFF = 0.95f;
    public const float LABEL_OFFSET_INCREMENT_Y = -20.0f;
    public const int FONT_SIZE = 20;

    public const float TOP_LEFT_OFFSET = -5.0f;
    public const float SHADOW_OFFSET = 1.0f;

    public static void Add(string message) {
        if (Instance != null) {
            Instance.AddMessage(message);
        }
    }

    /// <summary>
    /// Makes each slot's shadow and label, fainter down the list.
    /// </summary>
    void Awake() {
        Instance = this;
        float alpha = 1.0f;
        for (int i = 0; i < NUM_MESSAGES; ++i) {
            m_dropShadows[i] = AddLabel(i * LABEL_OFFSET_INCREMENT_Y, SHADOW_COLOUR, alpha, SHADOW_OFFSET, 0.0f);
            m_labels[i] = AddLabel(i * LABEL_OFFSET_INCREMENT_Y, TEXT_COLOUR, alpha, 0.0f, 1.0f);
            // Example: alphas run 1, 0.95, 0.9025 for rows 0, 1 and 2.
            alpha *= LABEL_ALPHA_DROPOFF;
        }
    }

    public void AddMessage(string message) {

        // Copying from the bottom up moves each slot before it is overwritten.
        for (int i = NUM_MESSAGES-1; i > 0; --i) {
            m_messages[i] = m_messages[i - 1];
        }

        m_messages[0] = message;

        for (int i = 0; i < NUM_MESSAGES; ++i) {
            m_labels[i].text = m_messages[i];
            m_dropShadows[i].text = m_messages[i];
        }

        Debug.Log(message);

    }

    private GUIText AddLabel(float offsetY, Color color, float alpha, float shadowOffset, float depth) {

        GameObject labelObj = new GameObject();
        labelObj.transform.parent = gameObject.transform;
        labelObj.layer = LayerMask.NameToLayer("UI");
        // Every label gets the same x and y here. Only z differs: shadows use 0 and labels 1, so
        // labels sort in front.
        labelObj.transform.localPosition = new Vector3(SHADOW_OFFSET, SHADOW_OFFSET, depth);

        GUIText label = labelObj.AddComponent<GUIText>();
        Color labelColor = new Color(color.r, color.g, color.b, alpha);

        label.alignment = TextAlignment.Right;
        label.anchor = TextAnchor.UpperRight;
        // Example: row 2 label sits at (-5, -40) and its shadow at (-4, -41), one pixel right and
        // down.
        label.pixelOffset = new Vector2(TOP_LEFT_OFFSET + shadowOffset, offsetY - shadowOffset);
         
        label.fontSize = FONT_SIZE;
        label.color = labelColor;
        label.text = string.Empty;
 
        return label;

    }
}
