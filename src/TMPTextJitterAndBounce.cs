/*
 * Moves a TextMeshPro label in a straight line inside a rectangle, bouncing off its edges, and
 * adds a smooth random shake on top each frame. Update advances an un-shaken base position by the
 * normalized direction times speed, clamps it to the bounds, and reflects only the axis that hit
 * an edge. It then writes base plus a fresh Perlin-noise offset to anchoredPosition. Because the
 * offset is kept apart from the base, shake never builds up into the drift, and Initialize,
 * Configure and SetPosition subtract or reset it when they re-read the position. Update does
 * nothing until Initialize has run, which Start does.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TextMeshPro))]
[RequireComponent(typeof(RectTransform))]
public class TMPTextJitterAndBounce : MonoBehaviour
{
    /// <summary>
    /// Distance per second in anchoredPosition units, applied along the unit-length direction.
    /// </summary>
    public float speed = 0.45f;
    
    [SerializeField] private Vector2 _moveDirection = new Vector2(1, 1);
    public Vector2 moveDirection 
    { 
        get => _moveDirection;
        set 
        {
            // Keeps the stored direction unit length, so speed alone sets the pace; near-zero
            // input falls back to about (0.707, 0.707).
            if (value.magnitude > 0.001f)
            {
                _moveDirection = value.normalized;
            }
            else
            {
                _moveDirection = new Vector2(1, 1).normalized;
                Debug.LogWarning("尝试设置零向量作为移动方向，使用默认方向(1,1)");
            }
        }
    }

    [Header("Jitter Settings")]
    public float jitterAmplitude = 5f;
    public float jitterFrequency = 20f;

    [Header("Boundary Settings")]
    public Vector2 minBounds = new Vector2(-4.5f, -2.8f);
    /// <summary>
    /// Limits apply to the base position only, so the shown label can overshoot an edge by up to
    /// jitterAmplitude.
    /// </summary>
    public Vector2 maxBounds = new Vector2(4.5f, 2.8f);

    private RectTransform rectTransform;
    /// <summary>
    /// Position before shake; Update moves and clamps this, never the displayed position.
    /// </summary>
    private Vector2 basePosition;
    /// <summary>
    /// Shake added on the last frame, remembered so it can be removed when the base is rebuilt from
    /// anchoredPosition.
    /// </summary>
    private Vector2 jitterOffset;
    /// <summary>
    /// Keeps Update idle until a base position has been taken.
    /// </summary>
    private bool isInitialized = false;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// 初始化抖动和移动系统
    /// </summary>
    public void Initialize()
    {
        // Covers a call made before Awake has cached the transform.
        if (rectTransform == null)
            rectTransform = GetComponent<RectTransform>();
        
        // Drift restarts from wherever the label is shown now, less the jitter last added.
        basePosition = rectTransform.anchoredPosition - jitterOffset;
        // 确保方向已经归一化
        moveDirection = _moveDirection;
        // Set last so Update never runs on a base position that has not yet been taken.
        isInitialized = true;
    }

    /// <summary>
    /// 设置移动、边界和抖动参数
    /// </summary>
    /// <param name="newSpeed">移动速度</param>
    /// <param name="newDirection">移动方向</param>
    /// <param name="newMinBounds">最小边界</param>
    /// <param name="newMaxBounds">最大边界</param>
    /// <param name="newJitterAmplitude">抖动幅度</param>
    /// <param name="newJitterFrequency">抖动频率</param>
    public void Configure(float newSpeed, Vector2 newDirection, Vector2 newMinBounds, Vector2 newMaxBounds, 
                         float newJitterAmplitude = 5f, float newJitterFrequency = 20f)
    {
        speed = newSpeed;
        moveDirection = newDirection;
        minBounds = newMinBounds;
        maxBounds = newMaxBounds;
        jitterAmplitude = newJitterAmplitude;
        jitterFrequency = newJitterFrequency;
        
        // Before Initialize there is no base to refresh; Initialize will take it from the current
        // position anyway.
        if (isInitialized)
        {
            // Re-reads the displayed position, less the jitter last added, so drift continues
            // from there under the new settings.
            basePosition = rectTransform.anchoredPosition - jitterOffset;
        }
    }

    void Update()
    {
        if (!isInitialized)
            return;

        // 更新移动位置
        basePosition += moveDirection * speed * Time.deltaTime;

        // 边界反弹检测
        if (basePosition.x <= minBounds.x)
        {
            // Example: base.x 4.4, direction.x 0.707, speed 0.45, deltaTime 0.5 gives 4.559, so it
            // is clamped to 4.5 and direction.x becomes -0.707.
            basePosition.x = minBounds.x;
            // 只有当沿着反向移动时才进行反弹
            if (moveDirection.x < 0) 
            {
                // Writes the field directly; flipping a sign keeps the vector unit length, so the
                // setter is not needed. The outward-only check stops a label that is still at the
                // edge from flipping back and forth.
                _moveDirection.x = -_moveDirection.x;
            }
        }
        else if (basePosition.x >= maxBounds.x)
        {
            basePosition.x = maxBounds.x;
            // 只有当沿着反向移动时才进行反弹
            if (moveDirection.x > 0) 
            {
                _moveDirection.x = -_moveDirection.x;
            }
        }

        if (basePosition.y <= minBounds.y)
        {
            basePosition.y = minBounds.y;
            // 只有当沿着反向移动时才进行反弹
            if (moveDirection.y < 0) 
            {
                _moveDirection.y = -_moveDirection.y;
            }
        }
        else if (basePosition.y >= maxBounds.y)
        {
            basePosition.y = maxBounds.y;
            // 只有当沿着反向移动时才进行反弹
            if (moveDirection.y > 0) 
            {
                _moveDirection.y = -_moveDirection.y;
            }
        }

        // 计算抖动偏移
        float jitterX = (Mathf.PerlinNoise(Time.time * jitterFrequency, 100f) - 0.5f) * 2f * jitterAmplitude;
        // PerlinNoise gives roughly 0 to 1, so each axis lands in about -amplitude to +amplitude
        // (±5 by default); rows 100 and 200 make the two axes move independently while both change
        // smoothly over time.
        float jitterY = (Mathf.PerlinNoise(Time.time * jitterFrequency, 200f) - 0.5f) * 2f * jitterAmplitude;

        jitterOffset = new Vector2(jitterX, jitterY);
        
        // 应用基础位置和抖动位置
        rectTransform.anchoredPosition = basePosition + jitterOffset;
    }

    /// <summary>
    /// 设置随机移动方向
    /// </summary>
    public void SetRandomDirection()
    {
        // Angles are measured counterclockwise from +x, so 90 degrees is straight up.
        float randomAngle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
        moveDirection = new Vector2(Mathf.Cos(randomAngle), Mathf.Sin(randomAngle));
    }

    /// <summary>
    /// 设置指定角度范围内的随机方向
    /// </summary>
    /// <param name="minAngle">最小角度（度）</param>
    /// <param name="maxAngle">最大角度（度）</param>
    public void SetRandomDirection(float minAngle, float maxAngle)
    {
        float randomAngle = Random.Range(minAngle, maxAngle) * Mathf.Deg2Rad;
        moveDirection = new Vector2(Mathf.Cos(randomAngle), Mathf.Sin(randomAngle));
    }

    /// <summary>
    /// 设置除指定角度范围外的随机方向
    /// </summary>
    /// <param name="excludeStartAngle">排除范围的起始角度（度）</param>
    /// <param name="excludeEndAngle">排除范围的结束角度（度）</param>
    public void SetRandomDirectionExcluding(float excludeStartAngle, float excludeEndAngle)
    {
        float randomAngle;
        do
        {
            // Draws again until the angle falls outside the excluded span; some part of the circle
            // must lie outside it for the loop to end.
            randomAngle = Random.Range(0f, 360f);
        } 
        while (IsAngleInRange(randomAngle, excludeStartAngle, excludeEndAngle));
        
        randomAngle *= Mathf.Deg2Rad;
        moveDirection = new Vector2(Mathf.Cos(randomAngle), Mathf.Sin(randomAngle));
    }

    /// <summary>
    /// 设置上半球或下半球的随机方向
    /// </summary>
    /// <param name="upperHemisphere">true=上半球(0-180度)，false=下半球(180-360度)</param>
    public void SetRandomDirectionHemisphere(bool upperHemisphere = true)
    {
        float startAngle = upperHemisphere ? 0f : 180f;
        float endAngle = upperHemisphere ? 180f : 360f;
        // Range.Random picks uniformly between the two limits, so the direction always points
        // above (or below) the horizontal.
        SetRandomDirection(startAngle, endAngle);
    }

    /// <summary>
    /// 设置四个象限中的随机方向
    /// </summary>
    /// <param name="quadrant">象限编号：1=右上(0-90度)，2=左上(90-180度)，3=左下(180-270度)，4=右下(270-360度)</param>
    public void SetRandomDirectionQuadrant(int quadrant)
    {
        float startAngle, endAngle;
        
        switch (quadrant)
        {
            case 1: // 右上 (0-90度)
                startAngle = 0f;
                endAngle = 90f;
                break;
            case 2: // 左上 (90-180度)
                startAngle = 90f;
                endAngle = 180f;
                break;
            case 3: // 左下 (180-270度)
                startAngle = 180f;
                endAngle = 270f;
                break;
            case 4: // 右下 (270-360度)
                startAngle = 270f;
                endAngle = 360f;
                break;
            // Any value other than 1 to 4 falls back to a direction anywhere on the circle.
            default:
                Debug.LogWarning("象限值应该在1-4之间，使用随机方向");
                SetRandomDirection();
                return;
        }
        
        SetRandomDirection(startAngle, endAngle);
    }

    /// <summary>
    /// 检查角度是否在指定范围内（处理角度环绕）
    /// </summary>
    private bool IsAngleInRange(float angle, float startAngle, float endAngle)
    {
        // 标准化角度到0-360度
        angle = angle % 360f;
        // C# % keeps the sign, so -10 becomes -10 and is shifted to 350.
        if (angle < 0) angle += 360f;
        
        startAngle = startAngle % 360f;
        if (startAngle < 0) startAngle += 360f;
        
        endAngle = endAngle % 360f;
        if (endAngle < 0) endAngle += 360f;
        
        // 处理角度范围
        if (startAngle <= endAngle)
        {
            // The bounds are inclusive. When start is greater than end after wrapping, e.g. 350 to
            // 10, the range crosses 0: angle 5 matches, 180 does not.
            return angle >= startAngle && angle <= endAngle;
        }
        else
        {
            // 跨越0度的情况
            return angle >= startAngle || angle <= endAngle;
        }
    }

    /// <summary>
    /// 手动设置移动方向
    /// </summary>
    /// <param name="newDirection">新的移动方向</param>
    public void SetDirection(Vector2 newDirection)
    {
        moveDirection = newDirection;
    }

    /// <summary>
    /// 根据角度设置移动方向
    /// </summary>
    /// <param name="angleDegrees">角度（度）</param>
    public void SetDirectionByAngle(float angleDegrees)
    {
        float angleRadians = angleDegrees * Mathf.Deg2Rad;
        moveDirection = new Vector2(Mathf.Cos(angleRadians), Mathf.Sin(angleRadians));
    }

    /// <summary>
    /// 获取当前移动方向的角度
    /// </summary>
    /// <returns>角度（度）</returns>
    public float GetCurrentAngle()
    {
        // Atan2 gives -180 to 180, so a straight-down direction reads -90, not 270.
        return Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// 设置文本位置（立即生效）
    /// </summary>
    /// <param name="newPosition">新位置</param>
    public void SetPosition(Vector2 newPosition)
    {
        // Does nothing if called before any transform has been cached.
        if (rectTransform != null)
        {
            rectTransform.anchoredPosition = newPosition;
            basePosition = newPosition;
            // Clears the stored shake so a later Initialize or Configure reads this exact point as
            // the base.
            jitterOffset = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// 设置文本位置（世界坐标）
    /// </summary>
    /// <param name="worldPosition">世界坐标位置</param>
    public void SetWorldPosition(Vector3 worldPosition)
    {
        if (rectTransform.parent != null)
        {
            // 将世界坐标转换为父容器的本地坐标
            Vector3 localPosition = rectTransform.parent.InverseTransformPoint(worldPosition);
            // Only x and y are kept; the parent-space z is dropped.
            SetPosition(new Vector2(localPosition.x, localPosition.y));
        }
        else
        {
            // 如果没有父容器，直接使用世界坐标
            SetPosition(new Vector2(worldPosition.x, worldPosition.y));
        }
    }

    /// <summary>
    /// 获取当前的世界坐标位置
    /// </summary>
    /// <returns>世界坐标位置</returns>
    public Vector3 GetWorldPosition()
    {
        if (rectTransform.parent != null)
        {
            // Uses the base position, so the reported point leaves out the current shake.
            return rectTransform.parent.TransformPoint(basePosition);
        }
        else
        {
            // Keeps the transform's own z, since the base position has none.
            return new Vector3(basePosition.x, basePosition.y, rectTransform.position.z);
        }
    }

    /// <summary>
    /// 获取当前的基础位置
    /// </summary>
    /// <returns>当前基础位置</returns>
    public Vector2 GetBasePosition()
    {
        return basePosition;
    }

    /// <summary>
    /// 启用/禁用移动
    /// </summary>
    /// <param name="enabled">是否启用移动</param>
    public void SetMovementEnabled(bool enabled)
    {
        // Disabling the component stops Update, so the label freezes with its last shake still
        // applied.
        this.enabled = enabled;
    }
}
