using System;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    public class Message
    {
        /// <summary>  
        /// 消息类型  
        /// </summary>  
        public MessageType type;

        /// <summary>  
        /// type= request or notify 请求路由  
        /// type= push  push类型标记  
        /// type= response : route=null  
        /// </summary>  
        public String route;

        /// <summary>  
        /// type=requst or response  id用于异步callback的索引  
        /// type=notify or request : id=0   
        /// </summary>  
        public UInt32 id;
        /// <summary>  
        /// 数据为Json对象  
        /// </summary>  
        public JsonObject data;

        /// <summary>
        /// No checks are made; the id and route rules in the field notes are up to the caller, and
        /// data is kept by reference, not copied.
        /// </summary>
        public Message(MessageType type, UInt32 id, String route, JsonObject data)
        {
            /// 1.message信息  
            this.type = type;
            this.id = id;
            this.route = route;
            this.data = data;
        }
    }
}
