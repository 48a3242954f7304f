/*
 * Web API controller with fixed answers: Get returns two constant strings, Get(id) returns "value"
 * for any id, and Post, Put and Delete accept their input but do nothing with it.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace ALSAREL.Site.WIS_report
{
    public class ValuesController1 : ApiController
    {
        // GET api/values
        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }

        // GET api/values/5
        public string Get(int id)
        {
            return "value";
        }

        // POST api/values
        public void Post([FromBody]string value)
        {
        }

        // PUT api/values/5
        public void Put(int id, [FromBody]string value)
        {
        }

        // DELETE api/values/5
        public void Delete(int id)
        {
        }
    }
}
