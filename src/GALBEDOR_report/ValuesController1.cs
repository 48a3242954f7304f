/*
 * A Web API controller that returns fixed data. Both GET actions return constant strings, while
 * POST, PUT and DELETE accept input and do nothing with it.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
namespace ALSAREL.Site.GALBEDOR_report
{
    public class ValuesController1 : ApiController
    {
        // GET api/<controller>
        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }

        // GET api/<controller>/5
        public string Get(int id)
        {
            // The id is ignored, so every id gets the same string.
            return "value";
        }

        // POST api/<controller>
        public void Post([FromBody]string value)
        {
        }

        // PUT api/<controller>/5
        public void Put(int id, [FromBody]string value)
        {
        }

        // DELETE api/<controller>/5
        public void Delete(int id)
        {
        }
    }
}
