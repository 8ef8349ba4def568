/*
 * Checks a stored registration password. It reads an ID and a password from a per-user registry
 * key and derives a number from the machine's Windows product ID. It then adds the two numbers and
 * compares the stored password with one generated from that sum. ChkPass is the entry point and
 * GetPass and GetProdactID are its helpers. Any missing key or failed query makes the check return
 * false.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

public class nnPass
{
    private enum RegWow64Options
    {
        None = 0,
        KEY_WOW64_64KEY = 0x0100,
        KEY_WOW64_32KEY = 0x0200,
    }

    /// <summary>
    /// GetPass indexes this string with 3-bit values from 0 to 7, so each of its eight characters
    /// can be picked.
    /// </summary>
    private static string PASS_Tbl = "36245781"; // この文字は変えるな。ツールと共用
    
    public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
    
    [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
    public static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, int ulOptions, int samDesired, out UIntPtr hkResult);
    
    [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern int RegQueryValueEx(
			    UIntPtr hKey, 
			    string lpValueName, 
			    int lpReserved, 
			    out uint lpType, 
			    StringBuilder lpData, 
			    ref uint lpcbData);
	
	[DllImport("advapi32.dll", SetLastError=true)]
    public static extern int RegCloseKey(UIntPtr hKey);
    
	// PassIDを渡して生成したパスを取る
    private static string GetPass(int ID)
    {
        // Sums six byte windows of the ID, each shifted 4 bits further, and keeps the low 8 bits.
        // For example, ID 0x12 gives 0x12 + 0x01 = 0x13, and rid = 0x12 ^ 0x131313 = 0x131301.
        int Sum = 0;
        for (int i=0; i<6; i++) {
            Sum += ((ID>>(i*4))&0xff);
        }
        Sum &= 0xff;
        string pass = string.Empty;
        int rid = ID ^ ((Sum<<16) | (Sum<<8) | Sum);

        // Eight 3-bit groups use up the low 24 bits of rid, lowest first, and each group picks one
        // character.
        for (int i=0; i<8; i++) {
            int tbl_num = rid & 0x7;
            rid >>= 3;

            pass += PASS_Tbl.Substring(tbl_num,1);
        }
        return pass;
    }
    
	// ProdactIDを取る
    private static bool GetProdactID(out int ProdactID)
	{
		ProdactID = 0;
		
		UIntPtr KEY;
		// The mask combines read-only access rights and asks for the 64-bit registry view.
		if (RegOpenKeyEx(HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", 0, 0x0020000 | 0x0000001 | 0x0000008 | 0x0000010 | (int)RegWow64Options.KEY_WOW64_64KEY, out KEY) !=0) {
			return false;
		}
			    
	    // クエリバッファサイズを設定
	    uint BufferSize = 512*2;
	    uint Type;
	    string value = null;
	    // クエリバッファを確保する
	    StringBuilder pvalue = new StringBuilder((int)BufferSize);
	    if (RegQueryValueEx( KEY, "ProductId", 0, out Type, pvalue, ref BufferSize) != 0) {
	        RegCloseKey(KEY);
	        return false;
	    }
	    value = pvalue.ToString();
	    
	    // キー終了
	    RegCloseKey(KEY);
	    

		// Folds the characters into an int, shifting each by its index mod 8. For example, "AB"
		// gives 65 + (66 << 1) = 197.
		for (int i=0; i<value.Length; i++)
		{
			ProdactID += value[i] << (i & 07);
			}

		return true;
	}
	
	
	// 認証状態を取る
    public static bool ChkPass()
    {
        RegistryKey _sys_reg;

		// レジストリからインストール設定を探す
		_sys_reg = Registry.CurrentUser.OpenSubKey(@"Software\CalreVo", true);
		if ( _sys_reg == null ) {
			return false;
		}

		// Missing values default to 0 and an empty string, and an empty password can never equal
		// the eight-character result.
		int nnpid = (int)_sys_reg.GetValue("npid", 0);
		string pass = _sys_reg.GetValue("Password2014", string.Empty).ToString();
		
		int prodactid;
		if (GetProdactID( out prodactid ) == false)
		{
			return false;
		}

		// Because the machine-derived number is part of the ID, a stored password only passes on
		// machines whose product ID folds to the same number.
		int id = nnpid + prodactid;
		if (nnPass.GetPass( id ) != pass)
		{
			return false;
		}
		
		return true;
	}
}
