/*
 * Looks up localized strings by key, optionally narrowed by language code and domain number. It
 * also stores new strings and lists the supported languages.
 */
namespace Selvirio.Common
{
    /// <summary>
    /// 多语言服务
    /// </summary>
    public interface ILangService
    {
        string GetStringByLang(string key);
        string GetStringByLang(string langCode, string key, bool throwError);
        string GetStringByLang(string domainNumber, string langCode, string key, bool throwError);
        void WriteStringByLang(string langCode, string key, string langString);
        IgnoreCaseHashtable GetSuportLanguages();
    }
}
