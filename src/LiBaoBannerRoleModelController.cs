//角色模型控制器
public class LiBaoBannerRoleModelController : RoleModelControllerBase
{
}
