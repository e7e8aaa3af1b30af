/*
 * Drives the client tree on the maintenance screen from end to end: it adds a client group,
 * renames it, adds a client, a group and a viewer under it, then reopens the screen and deletes
 * the group. Each button handler is called by name through Manager.Click, and Manager.Answering
 * answers the message boxes it shows with OK, or with Yes for the delete. Before each click the
 * tree's SelectedNode is set to the node the action is for. Results are checked both in the
 * database and in the tree.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class MaintenanceTests
{
    [Fact]
    public void MaintenanceAddsRenamesAndDeletesAClientGroupWithItsClientGroupAndViewer()
    {
        using (Manager manager = new Manager())
        {
            FormMaintenance form = Manager.Show(new FormMaintenance());
            talvaria.ClientViewerSetting setting = Manager.Field<talvaria.ClientViewerSetting>(form, "clientViewerSetting");
            ClientTreeView tree = Manager.Field<ClientTreeView>(setting, "treeView");
            Manager.Answering(DialogResult.OK, () => Manager.Click(setting, "btnClientGroupAdd_Click"));
            // A new client group shows up as a top-level node with the default name "CLIENTGROUP".
            TreeNode groupNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "CLIENTGROUP");

            tree.SelectedNode = groupNode;
            Manager.Field<TextBox>(setting, "txtClientGroupName").Text = "EAST";
            Manager.Answering(DialogResult.OK, () => Manager.Click(setting, "btnClientGroupUpdate_Click"));
            Manager.Answering(DialogResult.OK, () => Manager.Click(setting, "btnClientAdd_Click"));
            tree.SelectedNode = groupNode.Nodes[0];
            Manager.Answering(DialogResult.OK, () => Manager.Click(setting, "btnGroupAdd_Click"));
            tree.SelectedNode = groupNode.Nodes[0].Nodes[0];
            Manager.Answering(DialogResult.OK, () => Manager.Click(setting, "btnViewerAdd_Click"));

            ClientGroupData clientGroup = manager.Db.GetClientGroupList().Single(g => g.Name == "EAST");
            ClientData client = manager.Db.GetClientList(clientGroup.ID).Single();
            // The client is named from its group, "EAST CLIENT", and the viewer added below the
            // client's group takes the whole path, "EAST CLIENT GROUP VIEWER".
            Assert.Equal("EAST CLIENT", client.Name);
            Assert.Equal("EAST CLIENT GROUP VIEWER", manager.Db.GetViewerList(client.ID).Single().Name);

            // The screen opened again shows the client group with what was added under it.
            form.Dispose();
            // A new form builds its tree again from the database, so finding "EAST" here shows the
            // rename was stored.
            form = Manager.Show(new FormMaintenance());
            setting = Manager.Field<talvaria.ClientViewerSetting>(form, "clientViewerSetting");
            tree = Manager.Field<ClientTreeView>(setting, "treeView");
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "EAST");
            // The delete asks for confirmation, answered Yes; it removes the group together with
            // the viewers of its client, and removes the group's node from the tree.
            Manager.Answering(DialogResult.Yes, () => Manager.Click(setting, "btnClientGroupDelete_Click"));
            Assert.DoesNotContain(manager.Db.GetClientGroupList(), g => g.ID == clientGroup.ID);
            Assert.Empty(manager.Db.GetViewerList(client.ID));
            Assert.DoesNotContain(tree.Nodes.Cast<TreeNode>(), n => n.Text == "EAST");
            form.Dispose();
        }
    }
}
