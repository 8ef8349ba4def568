using UnityEngine;

// Token: 0x0200026E RID: 622
public class StermTest : MonoBehaviour
{
	// Token: 0x06000FC4 RID: 4036 RVA: 0x00044283 File Offset: 0x00042483
	private void Start()
	{
	}

	// Token: 0x06000FC5 RID: 4037 RVA: 0x00044285 File Offset: 0x00042485
	private void Update()
	{
	}
}
