// 替身（stand-in）：星辰课堂会员中心的登录服务。登录服务不在本项目内，不予重建；
// 这个替身拒绝所有登录，登录窗体显示它的回答。
namespace Mivinex.MemberCenter
{
    public static class MemberSignIn
    {
        public static bool SignIn(string userName, string password, out string message)
        {
            message = "无法连接会员中心，登录被拒绝。";
            return false;
        }
    }
}
