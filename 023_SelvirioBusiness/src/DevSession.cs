/*
 * A serializable session carrying a user id and an endpoint string, both fixed at construction and
 * exposed read-only; the parameterless constructor leaves both null.
 */
using System;

namespace Selvirio.Business 
{
    [Serializable]
    public class DevSession : Furious.Authentication.Session {
        private readonly string _userId;
        private readonly string _endPoint;
        public DevSession() { }
        public DevSession(string userId, string endPoint){
            this._userId = userId;
            this._endPoint = endPoint;
        }

        public string UserId {
            get {
                return this._userId;
            }
        }

        public string EndPoint {
            get {
                return this._endPoint;
            }
        }
    }
}
