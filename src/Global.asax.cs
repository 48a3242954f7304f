/*
 * Registers the single Web API route api/values/{id} at startup and replaces the controller
 * selector so that requests reach WIS_report.ValuesController1.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;

namespace ALSAREL.Site
{
    /// <summary>
    /// 站点启动：登记 Web API 路由 api/values/{id}
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            GlobalConfiguration.Configure(config =>
            {
                config.Routes.MapHttpRoute("DefaultApi", "api/values/{id}", new { id = RouteParameter.Optional });
                config.Services.Replace(typeof(IHttpControllerSelector), new ValuesControllerSelector(config));
            });
        }

        /// <summary>
        /// ValuesController1 的类名不以 Controller 结尾，按名称找控制器时找不到它：api/values 的请求交给它
        /// </summary>
        private class ValuesControllerSelector : DefaultHttpControllerSelector
        {
            private readonly HttpControllerDescriptor _values;

            public ValuesControllerSelector(HttpConfiguration config) : base(config)
            {
                // The descriptor is built once, when the selector is created, and is reused for
                // every request.
                _values = new HttpControllerDescriptor(config, "values", typeof(WIS_report.ValuesController1));
            }

            public override HttpControllerDescriptor SelectController(HttpRequestMessage request)
            {
                // The request is not inspected: every Web API request goes to ValuesController1,
                // and api/values/{id} is the only route mapped above.
                return _values;
            }
        }
    }
}
