using System;
using RENSANEX.Crypto.Customize;

/// <summary>
/// SeedX를 적용한 복호화/암호화 클래스
/// </summary>
internal sealed class SettingsCipher
{
    /// <summary>
    /// One SeedX instance is shared by every SettingsCipher, so each constructor call sets its key
    /// and encoding again.
    /// </summary>
    private static SeedX sx = new SeedX();

    private static string CustKey1()
    {
        return "KEY_PART_1";
    }

    private static string CustKey2()
    {
        return "KEY_PART_2";
    }

    private static string CustKey3()
    {
        return "KEY_PART_3";
    }

    private static string CustKey4()
    {
        return "KEY_PART_4";
    }

    public SettingsCipher()
    {
        SEED_KEY_SET();
    }

    private void SEED_KEY_SET()
    {
        // The key is the four parts joined in order 1 to 4. Changing that order changes the key.
        sx.SetKey(CustKey1() + CustKey2() + CustKey3() + CustKey4());
        sx.UseHexaEncoding = false;
    }

    /// <summary>
    /// SeedX 암호화
    /// </summary>
    /// <returns>
    /// 암호화된 문자열. 만일 암호화에 실패하는 경우 빈 문자열을 리턴
    /// </returns>
    public string Encrypt(string value)
    {
        // Any failure is only traced and returns an empty string, so callers cannot tell a failure
        // from an empty result.
        try
        {
            return sx.EncryptString(value);
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.WriteLine(ex.ToString());
            return string.Empty;
        }
    }

    /// <summary>
    /// SeedX 암호화 문자열 복호화
    /// </summary>
    /// <returns>
    /// 복호화된 문자코드. 만일 복호화에 실패하는 경우 빈 문자열을 리턴
    /// </returns>
    public string Decrypt(string value)
    {  
        try
        {
            return sx.DecryptString(value);
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.WriteLine(ex.ToString());
            return string.Empty;
        }
    }

}
