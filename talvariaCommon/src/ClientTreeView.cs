/*
 * Shows the project's clients, their groups and their viewers from ProjectDatabase as a checkable
 * WinForms tree. The tree has one of two shapes: on a center server the top level holds client
 * groups (four levels), and otherwise it holds clients (three levels). Every walk in this class
 * checks IsCenterServer to pick the right depth. SetClientList rebuilds the nodes, sorts them by
 * numeric ID, sets the status icons and starts a ten-second timer. On each tick the tree is
 * rebuilt only when AutoRefresh is on and isUpdate finds the stored snapshot out of date; the
 * icons are recomputed on every tick. Selection, double-click and check changes are turned into
 * typed events, chosen by the type of the node's Tag, and check marks spread down to children and
 * up to parents.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalraRia.Utility;

public class ClientTreeView : TreeView
{
    /// <summary>
    /// Raised from the timer tick, and only after an automatic rebuild; SetClientList called
    /// directly does not raise it.
    /// </summary>
    public event EventHandler TreeUpdate = null;
    public event ClientTreeView.ClientGroupSelectEventHandler ClientGroupSelect = null;
    public event ClientTreeView.ClientSelectEventHandler ClientSelect = null;
    public event ClientTreeView.GroupSelectEventHandler GroupSelect = null;
    public event ClientTreeView.ViewerSelectEventHandler ViewerSelect = null;
    public event ClientTreeView.ViewerDoubleClickEventHandler ViewerDoubleClick = null;

    /// <summary>
    /// Each typed event below gets the data object stored in the node's Tag, wrapped in its own
    /// EventArgs.
    /// </summary>
    public delegate void ClientGroupSelectEventHandler(object sender, ClientGroupSelectEventArgs e);
    public delegate void ClientSelectEventHandler(object sender, ClientSelectEventArgs e);
    public delegate void GroupSelectEventHandler(object sender, GroupSelectEventArgs e);
    public delegate void ViewerSelectEventHandler(object sender, ViewerSelectEventArgs e);
    public delegate void ViewerDoubleClickEventHandler(object sender, ViewerSelectEventArgs e);

    /// <summary>
    /// Each image's position is its index, so the order of the Images.Add calls in the constructor
    /// must match the constants below.
    /// </summary>
    private ImageList _imageList = new ImageList();
    private const int _imageClient = 0;
    private const int _imageGroup = 1;
    private const int _imageViewer = 2;
    private const int _imageInterruptProgram = 3;
    private const int _imageInterruptTelop = 4;
    private const int _imageInterruptAll = 5;
    private const int _imageEmergency = 6;
    private const int _imageClientDown = 7;
    private const int _imageStop = 8;
    /// <summary>
    /// Gates only the structural rebuild in _timer_Tick; past-interrupt deletion and icon updates
    /// run on every tick either way.
    /// </summary>
    private bool _autoRefresh = false;
    /// <summary>
    /// Snapshot of the last structure loaded, used by isUpdate. In non-center mode it is a single
    /// wrapper ClientGroupData holding all clients, so both modes compare in the same four-level
    /// shape.
    /// </summary>
    private List<ClientGroupData> _clientGroupDataPrev = new List<ClientGroupData>();
    protected ProjectDatabase _db = ProjectDatabase.Instance;
    /// <summary>
    /// The only Timer type in the imported namespaces is the WinForms one, so Tick runs on the UI
    /// thread and can edit nodes directly.
    /// </summary>
    private Timer _timer = new Timer();
    /// <summary>
    /// Re-entrancy guard: setting Checked inside OnAfterCheck raises AfterCheck again. While this
    /// is true, nested calls return at once, so propagation runs once and base.OnAfterCheck fires
    /// only for the node the user changed.
    /// </summary>
    private bool _bOnAfterCheck = false;

    public ClientTreeView()
    {
        _imageList.Images.Add(quaraFen.Resources.ClientTreeResource.client);
        _imageList.Images.Add(quaraFen.Resources.ClientTreeResource.group);
        _imageList.Images.Add(quaraFen.Resources.ClientTreeResource.viewer);
        _imageList.Images.Add(quaraFen.Resources.ClientTreeResource.interrupt_program);
        _imageList.Images.Add(quaraFen.Resources.ClientTreeResource.interrupt_telop);
        _imageList.Images.Add(quaraFen.Resources.ClientTreeResource.interrupt_all);
        _imageList.Images.Add(quaraFen.Resources.ClientTreeResource.emergency);
        _imageList.Images.Add(quaraFen.Resources.ClientTreeResource.client_down);
        _imageList.Images.Add(quaraFen.Resources.ClientTreeResource.teishi);
        this.ImageList = _imageList;

        // 10000 ms is ten seconds. The timer stays stopped until SetClientList first starts it.
        _timer.Interval = 10000;
        _timer.Stop();
        _timer.Tick += new EventHandler(_timer_Tick);
    }

    /// <summary>
    /// Write-only; nothing here reads it except _timer_Tick.
    /// </summary>
    public bool AutoRefresh
    {
        set { _autoRefresh = value; }
    }

    /// <summary>
    /// Clears and rebuilds every node from the database. Other methods rely on the depth this
    /// builds matching IsCenterServer.
    /// </summary>
    public void SetClientList()
    {
        this.Nodes.Clear();

        // Each variable holds the parent for the next Add call: nodeClient takes the client-group
        // node, nodeGroup the client node and nodeViewer the group node.
        TreeNode nodeClient = null;
        TreeNode nodeGroup = null;
        TreeNode nodeViewer = null;

        if (_db.IsCenterServer)
        {
            List<ClientGroupData> gList = _db.GetClientGroupList();
            foreach (ClientGroupData g in gList)
            {
                nodeClient = AddClientGroup(g);
                foreach (ClientData c in g.ClientList)
                {
                    nodeGroup = AddClient(nodeClient, c);
                    foreach (GroupData gr in c.GroupList)
                    {
                        nodeViewer = AddGroup(nodeGroup, gr);
                        foreach (ViewerData v in gr.ViewerList)
                        {
                            AddViewer(nodeViewer, v);
                        }
                    }
                }
            }
            // Kept as the baseline that isUpdate compares later database reads against.
            _clientGroupDataPrev = gList;
        }
        else
        {
            List<ClientData> cList = _db.GetClientList();
            foreach (ClientData c in cList)
            {
                nodeGroup = AddClient(null, c);
                foreach (GroupData g in c.GroupList)
                {
                    nodeViewer = AddGroup(nodeGroup, g);
                    foreach (ViewerData v in g.ViewerList)
                    {
                        AddViewer(nodeViewer, v);
                    }
                }
            }
            // Wraps the flat client list in one group, the same way isUpdate builds its current
            // list in non-center mode.
            _clientGroupDataPrev = new List<ClientGroupData>();
            _clientGroupDataPrev.Add(new ClientGroupData());
            _clientGroupDataPrev[0].ClientList = cList;
        }

        // Sorting runs after all nodes are added, so siblings at every level end up in ascending
        // numeric ID order.
        this.TreeViewNodeSorter = new NodeSorter();
        this.Sort();
        this.ExpandAll();

        // Past schedules are deleted before the icons are computed, so expired interrupts do not
        // get highlighted.
        delete_past_interrupt();
        emphasize_interrupt();
        _timer.Start();
    }

    /// <summary>
    /// Always adds at the root; used only in the center-server layout.
    /// </summary>
    public TreeNode AddClientGroup(ClientGroupData clientGroupData)
    {
        TreeNode node = new TreeNode();
        EditClientGroup(node, clientGroupData);
        this.Nodes.Add(node);
        return node;
    }

    /// <summary>
    /// A null parent puts the client at the root, which is the non-center layout.
    /// </summary>
    public TreeNode AddClient(TreeNode nodeParent, ClientData clientData)
    {
        TreeNode node = new TreeNode();
        EditClient(node, clientData);
        if (nodeParent == null)
        {
            this.Nodes.Add(node);
        }
        else
        {
            nodeParent.Nodes.Add(node);
        }
        return node;
    }

    public TreeNode AddGroup(TreeNode nodeParent, GroupData groupData)
    {
        TreeNode node = new TreeNode();
        EditGroup(node, groupData);
        nodeParent.Nodes.Add(node);
        return node;
    }

    public TreeNode AddViewer(TreeNode nodeParent, ViewerData viewerData)
    {
        TreeNode node = new TreeNode(viewerData.Name);
        EditViewer(node, viewerData);
        nodeParent.Nodes.Add(node);
        return node;
    }

    /// <summary>
    /// Each Edit method sets Name to the ID string (read by NodeSorter) and Tag to the data object
    /// (read by the event dispatch and every walk). The Edit methods can also be rerun on an
    /// existing node to refresh it in place.
    /// </summary>
    public void EditClientGroup(TreeNode node, ClientGroupData clientGroupData)
    {
        node.Name = clientGroupData.ID.ToString();
        node.Text = clientGroupData.Name;
        node.Tag = clientGroupData;
        node.ImageIndex = _imageClient;
        node.SelectedImageIndex = _imageClient;

    }

    public void EditClient(TreeNode node, ClientData clientData)
    {
        ClientConstant cc = new ClientConstant(clientData.ID);
        node.Name = clientData.ID.ToString();
        node.Text = clientData.Name;
        node.Tag = clientData;
        // The local client is always shown as up. Because || short-circuits, IsAlive is asked only
        // for other clients.
        if ((clientData.ID == _db.ClientID) || (cc.IsAlive()))
        {
            node.ImageIndex = _imageClient;
            node.SelectedImageIndex = _imageClient;
        }
        else
        {
            node.ImageIndex = _imageClientDown;
            node.SelectedImageIndex = _imageClientDown;
        }
    }

    public void EditGroup(TreeNode node, GroupData groupData)
    {
        node.Name = groupData.ID.ToString();
        node.Text = groupData.Name;
        node.Tag = groupData;
        node.ImageIndex = _imageGroup;
        node.SelectedImageIndex = _imageGroup;
    }

    public void EditViewer(TreeNode node, ViewerData viewerData)
    {
        node.Text = viewerData.Name;
        node.Name = viewerData.ID.ToString();
        node.Tag = viewerData;
        node.ImageIndex = _imageViewer;
        node.SelectedImageIndex = _imageViewer;
    }

    /// <summary>
    /// Recomputes icons only; it neither reloads nor rebuilds the structure.
    /// </summary>
    public void RefreshTree()
    {
        emphasize_interrupt();
    }

    /// <summary>
    /// Tick order: optional rebuild with the selection restored, then the client up/down icons
    /// (center only), then deletion of past interrupts, then the icon recompute.
    /// </summary>
    private void _timer_Tick(object sender, EventArgs e)
    {
        if ((_autoRefresh) && (isUpdate() == true))
        {
            // Nodes.Clear in the rebuild drops the selection, so the selected viewer is captured
            // first. It is restored afterwards by ID, because the node objects are new.
            ViewerData vd = null;
            try
            {
                //Viewer表示が切り替わるときにはビューアが選択できているので
                //未取得でも問題なし、他は例外発生
                vd = (ViewerData)this.SelectedNode.Tag;
            }
            catch
            {
            }

            SetClientList();

            //表示切り替え中にビューアが選択できていた場合は、
            //選択状態が変わった時のイベントを呼ぶ
            if (vd != null)
            {
                // Setting SelectedNode inside SelectViewer raises AfterSelect and so ViewerSelect.
                // If the viewer no longer exists, nothing is selected.
                SelectViewer(vd.ID);
            }

            if (TreeUpdate != null)
            {
                TreeUpdate(this, new EventArgs());
            }
        }

        // check_client_alive expects client nodes at the second level, which holds only in the
        // center layout.
        if (_db.IsCenterServer)
        {
            check_client_alive();
        }

        delete_past_interrupt();
        emphasize_interrupt();
    }

    /// <summary>
    /// Refreshes each client's up/down icon in place through EditClient, without rebuilding.
    /// </summary>
    private void check_client_alive()
    {
        foreach (TreeNode nodeClientGroup in this.Nodes)
        {
            foreach (TreeNode nodeClient in nodeClientGroup.Nodes)
            {
                ClientData cd = (ClientData)nodeClient.Tag;
                EditClient(nodeClient, cd);
            }
        }
    }

    private void delete_past_interrupt()
    {
        // These calls change the database, not the tree.
        _db.DeletePastInterruptProgramSchedule();
        _db.DeletePastInterruptTelopSchedule();
    }

    /// <summary>
    /// Icons are set in three passes, each able to override the one before. Interrupt state comes
    /// first, then emergency for the local client's viewers, then stop. For example, a viewer in
    /// both an interrupt program and a stop schedule ends up with _imageStop.
    /// </summary>
    private void emphasize_interrupt()
    {
        List<ProgramScheduleData> pList = _db.GetInterruptProgramScheduleList();
        List<TelopScheduleData> tList = _db.GetInterruptTelopScheduleList();

        ProgramScheduleData psd = _db.GetEmergencyProgramScheduleData();

        // Collects every viewer node at the depth that matches the current layout.
        List<TreeNode> viewerNodeList = new List<TreeNode>();
        if (_db.IsCenterServer)
        {
            foreach (TreeNode nodeClientGroup in this.Nodes)
            {
                foreach (TreeNode nodeClient in nodeClientGroup.Nodes)
                {
                    foreach (TreeNode nodeGroup in nodeClient.Nodes)
                    {
                        foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                        {
                            viewerNodeList.Add(nodeViewer);
                        }
                    }
                }
            }
        }
        else
        {
            foreach (TreeNode nodeClient in this.Nodes)
            {
                foreach (TreeNode nodeGroup in nodeClient.Nodes)
                {
                    foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                    {
                        viewerNodeList.Add(nodeViewer);
                    }
                }
            }
        }

        // Searches the schedule lists by viewer ID and stops at the first match in each list.
        foreach (TreeNode node in viewerNodeList)
        {
            ViewerData vd = (ViewerData)node.Tag;

            bool IsInterruptProgram = false;
            bool IsInterruptTelop = false;
            foreach (ProgramScheduleData psdTmp in pList)
            {
                foreach (ViewerData vdTmp in psdTmp.ViewerList)
                {
                    if (vd.ID == vdTmp.ID)
                    {
                        IsInterruptProgram = true;
                        break;
                    }
                }
                if (IsInterruptProgram == true)
                {
                    break;
                }
            }
            foreach (TelopScheduleData tsd in tList)
            {
                foreach (ViewerData vdTmp in tsd.ViewerList)
                {
                    if (vd.ID == vdTmp.ID)
                    {
                        IsInterruptTelop = true;
                        break;
                    }
                }
                if (IsInterruptTelop == true)
                {
                    break;
                }
            }

            // Example: a viewer found only in a telop schedule gets _imageInterruptTelop, and one
            // in neither list gets the plain viewer image. This resets any emergency or stop icon
            // left from an earlier call.
            int index = _imageViewer;
            if ((IsInterruptProgram == true) && (IsInterruptTelop == true))
            {
                index = _imageInterruptAll;
            }
            else if (IsInterruptProgram == true)
            {
                index = _imageInterruptProgram;
            }
            else if (IsInterruptTelop == true)
            {
                index = _imageInterruptTelop;
            }
            if (node.ImageIndex != index)
            {
                node.ImageIndex = index;
                node.SelectedImageIndex = index;
            }
        }

        // 緊急番組を扱うことを示すアイコンを設定
        if (psd != null)
        {
            // Marks every viewer under the client whose ID equals _db.ClientID, whatever viewer
            // list the emergency schedule itself holds.
            if (_db.IsCenterServer)
            {
                foreach (TreeNode nodeClientGroup in this.Nodes)
                {
                    foreach (TreeNode nodeClient in nodeClientGroup.Nodes)
                    {
                        if (((ClientData)nodeClient.Tag).ID == _db.ClientID)
                        {
                            foreach (TreeNode nodeGroup in nodeClient.Nodes)
                            {
                                foreach (TreeNode node in nodeGroup.Nodes)
                                {
                                    node.ImageIndex = _imageEmergency;
                                    node.SelectedImageIndex = _imageEmergency;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (TreeNode nodeClient in this.Nodes)
                {
                    if (((ClientData)nodeClient.Tag).ID == _db.ClientID)
                    {
                        foreach (TreeNode nodeGroup in nodeClient.Nodes)
                        {
                            foreach (TreeNode node in nodeGroup.Nodes)
                            {
                                node.ImageIndex = _imageEmergency;
                                node.SelectedImageIndex = _imageEmergency;
                            }
                        }
                    }
                }
            }
        }

        // 番組保留中を示すアイコンを設置する
        List<ProgramScheduleData> stopList = _db.GetStopProgramScheduleList();
        // Runs last, so a stopped viewer shows _imageStop even over the interrupt and emergency
        // icons.
        foreach (TreeNode node in viewerNodeList)
        {
            ViewerData vd = (ViewerData)node.Tag;

            foreach (ProgramScheduleData psd_in in stopList)
            {
                bool IsExistChecked = false;
                foreach (ViewerData vd_in in psd_in.ViewerList)
                {
                    if (vd.ID == vd_in.ID)
                    {
                        IsExistChecked = true;
                        node.ImageIndex = _imageStop;
                        node.SelectedImageIndex = _imageStop;
                        break;
                    }
                }
                if (IsExistChecked == true)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Compares a fresh database read with the snapshot, position by position, checking ID, Name
    /// and child count at each level. Order counts: two clients returned in swapped order differ at
    /// index 0 by ID and return true. Fields other than ID, Name and the list counts are not
    /// compared.
    /// </summary>
    private bool isUpdate()
    {
        List<ClientGroupData> currentClientGroup;

        if (!_db.IsCenterServer)
        {
            currentClientGroup = new List<ClientGroupData>();
            currentClientGroup.Add(new ClientGroupData());
            currentClientGroup[0].ClientList = _db.GetClientList();
        }
        else
        {
            currentClientGroup = _db.GetClientGroupList();
        }

        // 最後に取得したクライアントグループのリストとの構成数に差がある
        if (currentClientGroup.Count != _clientGroupDataPrev.Count)
        {
            return true;
        }

        // 最後に取得したクライアントグループのリストの要素の内容と差がある
        for (int ci = 0; ci < _clientGroupDataPrev.Count; ci++)
        {
            ClientGroupData cgdCurrent = currentClientGroup[ci];
            ClientGroupData cgdPrev = _clientGroupDataPrev[ci];

            if ((cgdCurrent.ID != cgdPrev.ID) ||
                (cgdCurrent.Name != cgdPrev.Name) ||
                (cgdCurrent.ClientList.Count != cgdPrev.ClientList.Count))
            {
                return true;
            }

            for (int cLi = 0; cLi < cgdCurrent.ClientList.Count; cLi++)
            {
                ClientData cdCurrent = cgdCurrent.ClientList[cLi];
                ClientData cdPrev = cgdPrev.ClientList[cLi];

                if ((cdCurrent.ID != cdPrev.ID) ||
                    (cdCurrent.Name != cdPrev.Name) ||
                    (cdCurrent.GroupList.Count != cdPrev.GroupList.Count))
                {
                    return true;
                }

                for (int gi = 0; gi < cdCurrent.GroupList.Count; gi++)
                {
                    GroupData gdCurrent = cdCurrent.GroupList[gi];
                    GroupData gdPrev = cdPrev.GroupList[gi];

                    if ((gdCurrent.ID != gdPrev.ID) ||
                        (gdCurrent.Name != gdPrev.Name) ||
                        (gdCurrent.ViewerList.Count != gdPrev.ViewerList.Count))
                    {
                        return true;
                    }

                    for (int vi = 0; vi < gdCurrent.ViewerList.Count; vi++)
                    {
                        ViewerData vdCurrent = gdCurrent.ViewerList[vi];
                        ViewerData vdPrev = gdPrev.ViewerList[vi];

                        if ((vdCurrent.ID != vdPrev.ID) ||
                            (vdCurrent.Name != vdPrev.Name))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first viewer in tree order, which is the lowest IDs after sorting, and selects
    /// it. Setting SelectedNode raises ViewerSelect. Returns null when the tree has no viewers.
    /// </summary>
    public ViewerData SelectFirstViewer()
    {
        if (_db.IsCenterServer)
        {
            foreach (TreeNode nodeClientGroup in this.Nodes)
            {
                foreach (TreeNode nodeClient in nodeClientGroup.Nodes)
                {
                    foreach (TreeNode nodeGroup in nodeClient.Nodes)
                    {
                        foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                        {
                            this.SelectedNode = nodeViewer;
                            ViewerData currentVD = (ViewerData)nodeViewer.Tag;
                            return currentVD;
                        }
                    }
                }
            }
        }
        else
        {
            foreach (TreeNode nodeClient in this.Nodes)
            {
                foreach (TreeNode nodeGroup in nodeClient.Nodes)
                {
                    foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                    {
                        this.SelectedNode = nodeViewer;
                        ViewerData currentVD = (ViewerData)nodeViewer.Tag;
                        return currentVD;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A linear search by ID. When nothing matches it returns null and leaves the selection
    /// unchanged.
    /// </summary>
    public ViewerData SelectViewer(long viewerID)
    {
        if (_db.IsCenterServer)
        {
            foreach (TreeNode nodeClientGroup in this.Nodes)
            {
                foreach (TreeNode nodeClient in nodeClientGroup.Nodes)
                {
                    foreach (TreeNode nodeGroup in nodeClient.Nodes)
                    {
                        foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                        {
                            ViewerData vinfo = (ViewerData)nodeViewer.Tag;
                            if (viewerID == vinfo.ID)
                            {
                                this.SelectedNode = nodeViewer;
                                //OnAfterSelectでノードが選択されているのでイベントは発生不要のはず
                                return (vinfo);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            foreach (TreeNode nodeClient in this.Nodes)
            {
                foreach (TreeNode nodeGroup in nodeClient.Nodes)
                {
                    foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                    {
                        ViewerData vinfo = (ViewerData)nodeViewer.Tag;
                        if (viewerID == vinfo.ID)
                        {
                            this.SelectedNode = nodeViewer;
                            //OnAfterSelectでノードが選択されているのでイベントは発生不要のはず
                            return (vinfo);
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the checked viewers in tree order, or an empty list when none are checked; group and
    /// client nodes are never included.
    /// </summary>
    public List<ViewerData> GetCheckViewer()
    {
        List<ViewerData> vList = new List<ViewerData>();
        if (_db.IsCenterServer)
        {
            foreach (TreeNode nodeClientGroup in this.Nodes)
            {
                foreach (TreeNode nodeClient in nodeClientGroup.Nodes)
                {
                    foreach (TreeNode nodeGroup in nodeClient.Nodes)
                    {
                        foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                        {
                            if (nodeViewer.Checked == true)
                            {
                                vList.Add(((ViewerData)nodeViewer.Tag));
                            }
                        }
                    }
                }
            }
        }
        else
        {
            foreach (TreeNode nodeClient in this.Nodes)
            {
                foreach (TreeNode nodeGroup in nodeClient.Nodes)
                {
                    foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                    {
                        if (nodeViewer.Checked == true)
                        {
                            vList.Add((ViewerData)nodeViewer.Tag);
                        }
                    }
                }
            }
        }
        return (vList);
    }

    /// <summary>
    /// Clears every viewer's check, then rechecks those whose ID appears in viewerList. Each
    /// assignment goes through OnAfterCheck, so parent check marks are recomputed along the way.
    /// </summary>
    public void SetCheckViewer(List<ViewerData> viewerList)
    {
        if (_db.IsCenterServer)
        {
            foreach (TreeNode nodeClientGroup in this.Nodes)
            {
                foreach (TreeNode nodeClient in nodeClientGroup.Nodes)
                {
                    foreach (TreeNode nodeGroup in nodeClient.Nodes)
                    {
                        foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                        {
                            ViewerData vTmp = (ViewerData)nodeViewer.Tag;
                            nodeViewer.Checked = false;
                            foreach (ViewerData v in viewerList)
                            {
                                if (vTmp.ID == v.ID)
                                {
                                    nodeViewer.Checked = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            foreach (TreeNode nodeClient in this.Nodes)
            {
                foreach (TreeNode nodeGroup in nodeClient.Nodes)
                {
                    foreach (TreeNode nodeViewer in nodeGroup.Nodes)
                    {
                        ViewerData vTmp = (ViewerData)nodeViewer.Tag;
                        nodeViewer.Checked = false;
                        foreach (ViewerData v in viewerList)
                        {
                            if (vTmp.ID == v.ID)
                            {
                                nodeViewer.Checked = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dispatch uses the exact runtime type of Tag, and the four types are distinct, so at most one
    /// event fires for a selection.
    /// </summary>
    protected override void OnAfterSelect(TreeViewEventArgs e)
    {
        if ((e.Node.Tag.GetType() == typeof(ViewerData)) && (ViewerSelect != null))
        {
            ViewerSelect(this, new ViewerSelectEventArgs((ViewerData)e.Node.Tag));
        }
        if ((e.Node.Tag.GetType() == typeof(GroupData)) && (GroupSelect != null))
        {
            GroupSelect(this, new GroupSelectEventArgs((GroupData)e.Node.Tag));
        }
        if ((e.Node.Tag.GetType() == typeof(ClientData)) && (ClientSelect != null))
        {
            ClientSelect(this, new ClientSelectEventArgs((ClientData)e.Node.Tag));
        }
        if ((e.Node.Tag.GetType() == typeof(ClientGroupData)) && (ClientGroupSelect != null))
        {
            ClientGroupSelect(this, new ClientGroupSelectEventArgs((ClientGroupData)e.Node.Tag));
        }

        base.OnAfterSelect(e);
    }

    /// <summary>
    /// Only viewer nodes raise a double-click event; double-clicks on other nodes go only to the
    /// base handler.
    /// </summary>
    protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
    {
        if ((e.Node.Tag.GetType() == typeof(ViewerData)) && (ViewerDoubleClick != null))
        {
            ViewerDoubleClick(this, new ViewerSelectEventArgs((ViewerData)e.Node.Tag));
        }
        base.OnNodeMouseDoubleClick(e);
    }

    /// <summary>
    /// The flag is set before any Checked changes below, so the cascades they trigger return
    /// immediately instead of recursing through this method.
    /// </summary>
    protected override void OnAfterCheck(TreeViewEventArgs e)
    {
        if (_bOnAfterCheck == true)
        {
            return;
        }
        _bOnAfterCheck = true;
        base.OnAfterCheck(e);
        check_all_child(e.Node);
        change_parent(e.Node);
        _bOnAfterCheck = false;
    }

    /// <summary>
    /// Recursively copies this node's state to every descendant; for example, checking a client
    /// checks all its groups and viewers.
    /// </summary>
    private void check_all_child(TreeNode node)
    {
        foreach (TreeNode tnode in node.Nodes)
        {
            tnode.Checked = node.Checked;
            check_all_child(tnode);
        }
    }

    /// <summary>
    /// Walks up to the root, recomputing each ancestor from its whole subtree. For example,
    /// unchecking one viewer unchecks its group, client and client group.
    /// </summary>
    private void change_parent(TreeNode node)
    {
        if (node.Parent == null)
        {
            return;
        }
        else
        {
            node.Parent.Checked = is_all_child_check(node.Parent);
            change_parent(node.Parent);
        }
    }

    /// <summary>
    /// True only when every descendant is checked, and true for a node with no children. The
    /// recursion also catches an unchecked grandchild under a checked child.
    /// </summary>
    private bool is_all_child_check(TreeNode node)
    {
        bool ret = true;
        foreach (TreeNode tnode in node.Nodes)
        {
            if (tnode.Checked == false)
            {
                ret = false;
                break;
            }
            if (is_all_child_check(tnode) == false)
            {
                ret = false;
                break;
            }
        }
        return ret;
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.LineColor = System.Drawing.Color.Black;
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Orders siblings by numeric ID parsed from Name, not by text.
    /// </summary>
    private class NodeSorter : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            TreeNode TNx = x as TreeNode;
            TreeNode TNy = y as TreeNode;

            // Example: Names "12" and "3" give 12 - 3 = 9 > 0, so this returns 1 and "3" sorts
            // first. A plain string compare would put "12" first. Returning only the sign keeps a
            // large long difference from being cut down to an int.
            long lRet = UTIL.ToLong(TNx.Name) - UTIL.ToLong(TNy.Name);
            if (lRet > 0)
            {
                return 1;
            }
            else if (lRet < 0)
            {
                return -1;
            }
            return 0;
        }
    }
}
