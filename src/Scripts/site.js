// Client script of the site: ordering of the area and sub-page lists, the left menu's action
// menu and the expandable tree of Admin/Pages/Move.aspx. webRoot is set by the master pages.

// Moves the list item of id (Top, Up, Down, Bottom), keeps the new order of ids in the hidden
// field and posts the page back to save it.
function MoveListItem(id, where, fieldId) {
    var item = document.getElementById('item_' + id);
    var list = item.parentNode;
    if (where == 'Top') list.insertBefore(item, list.firstElementChild);
    else if (where == 'Up') list.insertBefore(item, item.previousElementSibling);
    else if (where == 'Down') list.insertBefore(item, item.nextElementSibling.nextElementSibling);
    else if (where == 'Bottom') list.appendChild(item);
    var ids = [];
    for (var i = 0; i < list.children.length; i++) ids.push(list.children[i].id.substring(5));
    document.querySelector('input[id$="' + fieldId + '"]').value = ids.join(',');
    document.forms[0].submit();
}

function MoveArea(id, where) { MoveListItem(id, where, 'areaPositions'); }

function MovePage(id, where) { MoveListItem(id, where, 'pagePositions'); }

document.addEventListener('click', function (e) {
    var target = e.target;
    var menu = document.getElementById('action_menu');
    if (menu) menu.parentNode.removeChild(menu);

    if (target.className == 'action_menu_button') {
        // the hidden input before the button holds the page id
        var pageId = target.previousElementSibling.value;
        var links = [['Edit', '/Default.aspx?page_mode=Edit&page_id='], ['Add a sub-page', '/Default.aspx?page_mode=Add&parent_id='],
            ['Sub-pages', '/Admin/Pages/List.aspx?page_id='], ['Move', '/Admin/Pages/Move.aspx?page_id='],
            ['Duplicate', '/Admin/Pages/DuplicatePage.aspx?page_id='], ['Delete', '/Admin/Pages/DeletePage.aspx?page_id=']];
        menu = document.createElement('div');
        menu.id = 'action_menu';
        for (var i = 0; i < links.length; i++) {
            var link = document.createElement('a');
            link.href = webRoot + links[i][1] + pageId;
            link.textContent = links[i][0];
            menu.appendChild(link);
        }
        target.parentNode.insertBefore(menu, target.nextSibling);
    }
    else if (target.className == 'expand_link') {
        e.preventDefault();
        var entry = target.parentNode;
        if (entry.lastElementChild.tagName == 'UL') {
            entry.removeChild(entry.lastElementChild);
            return;
        }
        var request = new XMLHttpRequest();
        request.open('GET', webRoot + '/Admin/Pages/_MoveHierarchyItems.aspx?parent_id=' + entry.firstElementChild.value
            + '&page_id=' + document.querySelector('input[id$="pageToMoveId"]').value);
        request.onload = function () { entry.insertAdjacentHTML('beforeend', request.responseText); };
        request.send();
    }
});
