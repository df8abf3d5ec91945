/*
 * Declares the session operations: two ways to log in that return a Passport, logout and login
 * checks keyed by a session Guid, passport lookup, and creating and validating auth tokens.
 */
using System;
using Selvirio.Common;

namespace Selvirio.Authentication
{
    /// <summary>
    /// 会话管理（服务端实现，客户端经远程代理调用）
    /// </summary>
    public interface ISessionManager
    {
        Passport Login(string tokenId, string loginContent);
        Passport Login(string tokenId, string userId, string password, string langCode);
        void Logout(Guid sessionId);
        bool IsLogined(Guid sessionId);
        Passport GetPassport(Guid sessionId);
        string CreateAuthToken(string appName, IgnoreCaseHashtable authInfo, Guid sessionId);
        IgnoreCaseHashtable Validate(string tokenId, string loginContent);
    }
}
