/*
 * Derives the per-domain Windows service name, display caption and description from the domain
 * number. Program and the service classes locate, install and remove the service by this name, so
 * they must all build it here. Caption and description produce the same text.
 */
using Selvirio.Common;

namespace LabelCloud.DomainContainer {
    static class GlobalExtensions {
        public static string GetServiceName(this Global global, string domainNum) {
            return "Selvirio LabelCloud for " + domainNum + " Domain Container";
        }

        public static string GetServiceCaption(this Global global, string domainNum) {
            return "Selvirio LabelCloud 2.0 云应用插件本地运行容器（授权于" + domainNum + "使用。）";
        }

        public static string GetServiceDesc(this Global global, string domainNum) {
            return
                "Selvirio LabelCloud 2.0 云应用插件本地运行容器（授权于" + domainNum + "使用。）";
        }
    }
}
