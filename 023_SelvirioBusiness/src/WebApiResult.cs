/*
 * Generic API reply: a success flag, message text and a typed payload object.
 */
using Newtonsoft.Json;
using System;

namespace Selvirio.Business
{
    public class WebApiResult<T>
    {
        public bool Result { get; set; }
        public string Message { get; set; }

        public T Object { get; set; }
    }
}
